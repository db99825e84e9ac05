/*
 * Models an FML form and some of its control and handler types as XML-serializable objects, and
 * dispatches device requests to methods on loaded forms. Form keeps a snapshot of itself in
 * _mergedForm, taken at construction and after each Merge, which GetChanges passes to the base
 * comparison; Clone, CopyTo and the Id setter keep that snapshot and the mediator object carried
 * along with the form. FormsManager loads forms from '<id>.fml' files in the connector's data path
 * and caches them by id. Its HandleEvent finds the target form and invokes, by reflection, a
 * public method whose name matches the request id. Most property setters route through
 * SetPropertyValue on the base element.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Net.NetworkInformation;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using aldeNex.Stamping;
using aldeNex.Encryption;
using aldeNex.Shared;
using aldeNex.SerializeHelper;
using aldeNex.JSException;
using System.Runtime.InteropServices;

namespace obleVex
{
    #region ======  Classes ======

	/// <summary>
	/// This class is for internal SDK use ONLY and may be changed without notice.
	/// </summary>
	[Serializable, XmlRoot("form"), ComVisible(false)]
	public class Form : FmlElementBase , ICloneable
	{
		#region ======  Fields ======
		string _strConnector = null;
		string _strText = null;
		string _strImage = null;
		string _initialFocus = null;
		string _defaultButton = null;
		string _strTag = null;
		string _strStatusBarText = null;
		string _strHelpText = null;
		string _onLoad = null;
		string _ControlFitToWidth = null;
		string _onTimeOut = null;

		/// <summary>
		/// Enum and number fields start at Invalid or -1, matching the DefaultValue attributes on
		/// their properties; XmlSerializer leaves out an attribute whose value equals its declared
		/// default.
		/// </summary>
		FormTypes _type = FormTypes.Invalid;
		decimal _version = -1;
		ImageStyles _imageStyle = ImageStyles.Invalid;
		int _timeOut = -1;
		FormStatusBarImageStyles _statusBarImageStyle = FormStatusBarImageStyles.Invalid;
		BoolOptions _visible = BoolOptions.Invalid;
		BoolOptions _refresh = BoolOptions.Invalid;
		ShowEllipsisOptions _showEllipsis = ShowEllipsisOptions.Invalid;

		/// <summary>
		/// The three view nodes start as empty objects so a new form can be filled without null
		/// checks; the files node starts null.
		/// </summary>
		private Navigation _navigationField = new Navigation(); //default initialize OK            
		private Controls _controlsField = new Controls(); //default initialize OK			
		private Handlers _handlersField = new Handlers(); //default initialize OK
		private ImageFiles _imageFilesField = null;
		/// <summary>
		/// Snapshot of the form taken by the constructors and by Merge; GetChanges hands it to the
		/// base comparison.
		/// </summary>
		private Form _mergedForm = null;
		#endregion

		/// <summary>
		/// Placeholder mediator until FormsManager.CreateForm or the Mediator setter replaces it;
		/// Clone and CopyTo carry it over to the copy.
		/// </summary>
		object _mediator = new object();

		/// <summary>
		/// Gets/sets 'navigation' Element, holds the About the form Navigation properties.
		/// </summary>
		[XmlElement("navigation")]
		public virtual Navigation NavigationNode
		{
			get { return _navigationField; }
			set
			{
				base.SetPropertyValue<Navigation>(ref _navigationField, value);
			}
		}
		/// <summary>
		/// Gets/sets 'Controls' Element, holds the form Html Page Layout.
		/// </summary>
		[XmlElement("controls")]
		public virtual Controls ControlsNode
		{
			get { return _controlsField; }
			set
			{
				base.SetPropertyValue<Controls>(ref _controlsField, value);
			}
		}
		/// <summary>
		/// Gets/sets 'Handlers' Element, holds the Event Handler Properties of the form.
		/// </summary>
		[XmlElement("handlers")]
		public virtual Handlers HandlersNode
		{
			get { return _handlersField; }
			set
			{
				base.SetPropertyValue<Handlers>(ref _handlersField, value);
			}
		}
		/// <summary>
		/// Gets/sets 'Files' Element, holds the image sources
		/// </summary>
		[XmlElement("files")]
		public virtual ImageFiles ImageFilesNode
		{
			get { return _imageFilesField; }
			set
			{
				base.SetPropertyValue<ImageFiles>(ref _imageFilesField, value);
			}
		}

		#region ======  Constructors ======

		/// <summary>
		/// Initializes a new instance of the form class.
		/// </summary>
		public Form()
		{			
			// At this point _mergedForm is still null, so the clone taken as snapshot has no
			// snapshot of its own and the copying stops after one level.
			_mergedForm = (Form)this.Clone();
			
		}

		/// <summary>
		/// Initializes a new instance of the form class.
		/// </summary>
		/// <param name="id"></param>
		public Form(string id) : base(id) 
		{
			_mergedForm = (Form)this.Clone();
		}
		#endregion
		//Id of the form
		[XmlIgnore]
		public override string Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				// Keeps the snapshot's Id in step with the live form, so GetChanges compares
				// against a snapshot carrying the same Id.
				base.Id = value;
				if (_mergedForm != null)
				{
					_mergedForm.Id = value;
				}
			}
		}
		//Clone the form. 
		public override object Clone()
		{
			// CloneForResponse deep-copies the four child nodes; the snapshot is then cloned
			// separately so the copy does not share it with this form.
			Form eObj = (Form)this.CloneForResponse();
			if (eObj != null)
			{
				if (_mergedForm != null)
				{
					eObj._mergedForm = (Form)_mergedForm.Clone();
				}

				//Call clone method from mediator to create a clone of mediator
				MethodInfo mInfo = _mediator.GetType().GetMethod("Clone", System.Type.EmptyTypes);
				if (mInfo != null)
				{
					eObj._mediator = mInfo.Invoke(_mediator, null);
				}
			}
			return eObj;
		}

		//Clone the form with only view/control related information
		internal object CloneForResponse()
		{
			// MemberwiseClone copies every scalar and string field and, at first, the child node
			// references too; those are replaced below by clones so edits to the copy's nodes do
			// not reach this form.
			Form eObj = (Form)this.MemberwiseClone();

			if (_navigationField != null)
				eObj._navigationField = (Navigation)_navigationField.Clone();

			if (_controlsField != null)
				eObj._controlsField = (Controls)_controlsField.Clone();

			if (_handlersField != null)
				eObj._handlersField = (Handlers)_handlersField.Clone();

			if (_imageFilesField != null)
				eObj._imageFilesField = (ImageFiles)_imageFilesField.Clone();

			return eObj;
		}
		//Copies all properties from the current instance to the destination form
		public bool CopyTo(Form destinationForm)
		{
			if (destinationForm == null)
			{
				return false;
			}

			// Mediator and snapshot are copied only when the view copy succeeds, which for a
			// non-null destination is every time.
			if (this.CopyToForResponse(destinationForm))
			{				
				destinationForm._mediator = this._mediator;
				destinationForm._mergedForm = this._mergedForm;
			}
			return true;
		}
		//Copies parts of the properties from the current instance to the destination form they are changed by controller.
		//This gets used when FML for the next page is sent to client, to conserve bandwidth
		internal bool CopyToForResponse(Form destinationForm)
		{
			if (destinationForm == null)
			{
				return false;
			}

			// Assigning Id through the property also updates the destination's snapshot Id, if it
			// has one.
			destinationForm.Id = this.Id;
			destinationForm.Connector = this.Connector;
			destinationForm.Type = this.Type;
			destinationForm.Version = this.Version;
			destinationForm.Text = this.Text;
			destinationForm.Image = this.Image;
			destinationForm.ImageStyle = this.ImageStyle;
			destinationForm.InitialFocus = this.InitialFocus;
			destinationForm.DefaultButton = this.DefaultButton;
			destinationForm.TimeOut = this.TimeOut;
			destinationForm.Tag = this.Tag;
			destinationForm.StatusBarText = this.StatusBarText;
			destinationForm.StatusBarImageStyle = this.StatusBarImageStyle;
			destinationForm.Visible = this.Visible;
			destinationForm.HelpText = this.HelpText;
			destinationForm.Refresh = this.Refresh;
			destinationForm.ShowEllipsis = this.ShowEllipsis;
			destinationForm.ControlFitToWidth = this.ControlFitToWidth;
			destinationForm.OnLoad = this.OnLoad;
			destinationForm.OnTimeOut = this.OnTimeOut;

			// Child nodes are assigned by reference, not cloned, so after the copy both forms
			// share the same navigation, controls, handlers and files objects.
			destinationForm._navigationField = this._navigationField;
			destinationForm._controlsField = this._controlsField;
			destinationForm._handlersField = this._handlersField;
			destinationForm._imageFilesField = this._imageFilesField;

			return true;
		}
		//Merges selected fields from the restored FML request to this instance of the form class
		public bool Merge(Form mergeFromForm)
		{
			// The snapshot is retaken after the base merge, so the state just merged becomes the
			// baseline that GetChanges uses.
			bool retVal = base.Merge(mergeFromForm);
			_mergedForm = (Form)this.Clone();
			return retVal;		
		}
		//Creates change request based on the current state of FML and restored FML document
        public Form GetChanges()
        {
			//This Merged Form has the navigation/Event Handler properties
			Form changeRequest = (Form)base.GetChanges(_mergedForm);			
            return changeRequest;
        }
		//Connector Name
		[XmlAttribute(AttributeName = "connector")]
		public virtual string Connector
		{
			get
			{
				return _strConnector;
			}
			set
			{
				base.SetPropertyValue<string>(ref _strConnector, value);
			}
		}
		//Form type
		[XmlAttribute(AttributeName = "type")]
		[DefaultValue(FormTypes.Invalid)]
		public virtual FormTypes Type
		{
			get
			{
				return _type;
			}
			set
			{
				base.SetPropertyValue<FormTypes>(ref _type, value);
			}
		}
		//Version
		[XmlAttribute(AttributeName = "version")]
		[DefaultValue(-1)]
		public virtual decimal Version
		{
			get
			{
				return _version;
			}
			set
			{
				base.SetPropertyValue<decimal>(ref _version, value);
			}
		}
		//Text of the control, Could be visible to user
		[XmlAttribute(AttributeName = "text")]
		public virtual string Text
		{
			get
			{
				return _strText;
			}
			set
			{
				base.SetPropertyValue<string>(ref _strText, value);
			}
		}
		/// <summary>
		/// Image of the Form
		/// </summary>
		[XmlAttribute(AttributeName = "image")]
		public virtual string Image
		{
			get
			{
				return _strImage;
			}
			set
			{
				base.SetPropertyValue<string>(ref _strImage, value);
			}
		}
		//Image style of the forms
		[XmlAttribute(AttributeName = "imageStyle")]
		[DefaultValue(ImageStyles.Invalid)]
		public virtual ImageStyles ImageStyle
		{
			get
			{
				return _imageStyle;
			}
			set
			{
				base.SetPropertyValue<ImageStyles>(ref _imageStyle, value);
			}
		}
		//Control name on which focus is set
		[XmlAttribute(AttributeName = "initialFocus")]
		public virtual string InitialFocus
		{
			get
			{
				return _initialFocus;
			}
			set
			{
				base.SetPropertyValue<string>(ref _initialFocus, value);
			}
		}
		[XmlAttribute(AttributeName = "defaultButton")]
		public virtual string DefaultButton
		{
			get
			{
				return _defaultButton;
			}
			set
			{
				base.SetPropertyValue<string>(ref _defaultButton, value);
			}
		}
		//Timeout value
		[XmlAttribute(AttributeName = "timeOut")]
		[DefaultValue(-1)]
		public virtual int TimeOut
		{
			get
			{
				return _timeOut;
			}
			set
			{
				base.SetPropertyValue<int>(ref _timeOut, value);
			}
		}
		//Form Tag
		[XmlAttribute(AttributeName = "tag")]
		public virtual string Tag
		{
			get
			{
				return _strTag;
			}
			set
			{
				base.SetPropertyValue<string>(ref _strTag, value);
			}
		}
		//Status bar text
		[XmlAttribute(AttributeName = "statusBarText")]
		public virtual string StatusBarText
		{
			get
			{
				return _strStatusBarText;
			}
			set
			{
				base.SetPropertyValue<string>(ref _strStatusBarText, value);
			}
		}
		//Status bar image style text
		[XmlAttribute(AttributeName = "statusBarImageStyle")]
		[DefaultValue(FormStatusBarImageStyles.Invalid)]
		public virtual FormStatusBarImageStyles StatusBarImageStyle
		{
			get
			{
				return _statusBarImageStyle;
			}
			set
			{
				base.SetPropertyValue<FormStatusBarImageStyles>(ref _statusBarImageStyle, value);
			}
		}
		//Visible status
		[DefaultValue(BoolOptions.Invalid)]
		[XmlAttribute(AttributeName = "visible")]
		public virtual BoolOptions Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				base.SetPropertyValue<BoolOptions>(ref _visible, value);
			}
		}
		//Descriptive help text associated with the form
		[XmlAttribute(AttributeName = "helpText")]
		public virtual string HelpText
		{
			get
			{
				return _strHelpText;
			}
			set
			{
				base.SetPropertyValue<string>(ref _strHelpText, value);
			}
		}
		//Refresh property from server
		[DefaultValue(BoolOptions.Invalid)]
		[XmlAttribute(AttributeName = "refresh")]
		public virtual BoolOptions Refresh
		{
			get
			{
				return _refresh;
			}
			set
			{
				base.SetPropertyValue<BoolOptions>(ref _refresh, value);
			}
		}
		//Showing ellipsis
		[DefaultValue(ShowEllipsisOptions.Invalid)]
		[XmlAttribute(AttributeName = "showEllipsis")]
		public virtual ShowEllipsisOptions ShowEllipsis
		{
			get
			{
				return _showEllipsis;
			}
			set
			{
				base.SetPropertyValue<ShowEllipsisOptions>(ref _showEllipsis, value);
			}
		}
		//Controlfit to width
		[XmlAttribute(AttributeName = "controlFitToWidth")]
		public virtual string ControlFitToWidth
		{
			get
			{
				return _ControlFitToWidth;
			}
			set
			{
				base.SetPropertyValue<string>(ref _ControlFitToWidth, value);
			}
		}
		/// <summary>
		/// Event handler for OnLoad event.
		/// </summary>
		[XmlAttribute(AttributeName = "onLoad")]
		public virtual string OnLoad
		{
			get
			{
				return _onLoad;
			}
			set
			{
				base.SetPropertyValue<string>(ref _onLoad, value);
			}
		}
		//Event handler for Ontimeout event
		[XmlAttribute(AttributeName = "onTimeOut")]
		public virtual string OnTimeOut
		{
			get
			{
				return _onTimeOut;
			}
			set
			{
				base.SetPropertyValue<string>(ref _onTimeOut, value);
			}
		}

		//Mediator related functions, property and member variable for proper working.
		[XmlIgnore]
		public object Mediator
		{
			get
			{
				// Throws rather than returning null; a form starts with a placeholder object, so
				// this fires only once the field has been set to null.
				if (this._mediator == null)
				{
					throw new Exception("Property Not Defined: Form.Mediator");
				}
				return _mediator;
			}
			set
			{
				_mediator = value;
			}
		}

	}

	/// <summary>
	/// Container for all Forms, mainly added for base class derivation
	/// </summary>	
	[ComVisible(false)]
	public class FormsManager
	{        
		//Mediator object passed from DataContronller. Mediator object should always be passed when initializing FormsManager        
		private object _mediator;

		//Dictionary of forms and form classes
		private Dictionary<string, Form> _formsDict = new Dictionary<string, Form>();
		/// <summary>
		/// Form id to the class used when deserializing that form's file; AddFormType and
		/// AddFormInstance fill it.
		/// </summary>
		private Dictionary<string, Type> _formClassTypesDict = new Dictionary<string, Type>();

		/// <summary>
		/// One argument array reused by every HandleEvent call for the handler's three parameters;
		/// reflection writes out and ref results back into it.
		/// </summary>
		private object[] _eventParamArray = new object[3];

		//Constructor
		public FormsManager(object mediator)
		{
			// The mediator is required because CreateForm uses its assembly to locate the data
			// path and hands it to every loaded form.
			if (mediator == null)
			{
				throw new Exception("FormsManager: mediator cannot be null.");
			}
			_mediator = mediator;
		}

		//Call form handler for the request, call event handler of that form
		public virtual bool HandleEvent(Request curRequest, out Form responseForm, out bool sendChangestoClient)
		{
			responseForm = null;
			sendChangestoClient = false;
			bool retVal = true;

			Form curForm = null;
			string strForm = string.Empty;

			//Pre scan, post scan and offline processing requests are handled by the main form.
			if (string.Compare(curRequest.Id, "PreScan_Get", false) == 0 ||
				string.Compare(curRequest.Id, "PostScan_Get", false) == 0 ||
				string.Compare(curRequest.Id, "OffLineProcessing_Get", false) == 0)
			{
				// These three request ids always go to the form with id 'main', loading it from
				// main.fml on first use; the id comparison above is case-sensitive.
				strForm = "main";
				curForm = this[strForm, true];
			}
			else
			{
				// Any other request names its form in RequestForm; SearchForm looks it up without
				// loading it, so such forms must already be in the cache.
				strForm = curRequest.RequestForm.Id;
				curForm = SearchForm(curRequest.RequestForm.Id);
			}
			#region ======  Search form object ======
			//	Search for form object
			if (curForm == null)
			{
				// A missing form is traced and then thrown instead of being passed on as null.
				string errorMsg = string.Format(CultureInfo.InvariantCulture, "Form '{0}' not found.", strForm);
				SDKTrace.WriteLineSDK(errorMsg);
				throw new Exception(errorMsg);
			}

			#endregion

			#region ======  Get object's type and search method's info ======			
			//	Get type of form object
			Type curType = curForm.GetType();			

			//	Search method info
			//	This will not process event handler requests , only it will search for user defined methods of FormObject 
			MethodInfo curMethod = curType.GetMethod(curRequest.Id,
				System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
			#endregion

			// The request id is the method name, matched ignoring case among public instance
			// methods; a request 'PreScan_Get' runs a method PreScan_Get on the main form's
			// runtime type. The method must accept three arguments matching Request, Form and bool
			// and return bool for the casts below to succeed.
			if (curMethod != null)
			{
				_eventParamArray[0] = curRequest;
				// responseForm and sendChangestoClient are still null and false here; they go in
				// as the initial values of the handler's out parameters.
				_eventParamArray[1] = responseForm;
				_eventParamArray[2] = sendChangestoClient;

				//	Calling form handler 
				retVal = (bool)curMethod.Invoke(curForm, _eventParamArray);

				// Read back after the call, because reflection leaves out-parameter results in the
				// argument array, not in the local variables.
				sendChangestoClient = (bool)_eventParamArray[2];
				responseForm = (Form)_eventParamArray[1];
			}
			else
			{
				//	Form handler not found.
				SDKTrace.WriteLineSDK(string.Format(CultureInfo.InvariantCulture, "Method '{0}' not found in form '{1}'", curRequest.Id, curForm.Id));
			}

			// With no matching method the call still returns true, with a null response form and
			// no changes to send.
			return retVal;
		}

		//Indexer, Gets form object with specified name, with option for creating
		public virtual Form this[string strFormId, bool create]
		{
			get
			{
				Form curForm = null;

				// Cache lookup by key; on a miss with create set, CreateForm loads the file and
				// adds the form to the cache under the same key.
				if (_formsDict.ContainsKey(strFormId))
				{
					curForm = _formsDict[strFormId];
				}
				else
				{
					//Create if requested, and add to panel dictionary
					if (create)
					{
						curForm = this.CreateForm(strFormId, true);
					}
					else
					{
						curForm = null;
					}
				}
				return curForm;
			}
		}

		//Creates a panel with specified name
		public virtual Form CreateForm(string strFormId, bool addtoFormsCollection)
		{            
			try
			{
				// Forms are read from the data folder tied to the assembly that defines the
				// mediator's type, one file per form; id 'main' maps to main.fml there.
				string filePath = ConnectorInfo.GetDataPath(this._mediator.GetType().Assembly);
				string formPath = Path.Combine(filePath, string.Format(CultureInfo.InvariantCulture, "{0}.fml", strFormId));

				using (TextReader tr = new StreamReader(formPath))
				{					
					//	Use the registered form type, default is Form
					Type curFormType = null;
					// A type registered with AddFormType or AddFormInstance is used so
					// XmlSerializer builds the derived class whose methods HandleEvent will find;
					// otherwise a plain Form is built.
					if (_formClassTypesDict.TryGetValue(strFormId, out curFormType) == false)
					{
						curFormType = typeof(Form);
					}
					XmlSerializer serializer = new XmlSerializer(curFormType);

					//	Get form object from the stream
					Form curFormObject = (Form)serializer.Deserialize(tr);
					tr.Close();

					//	Add to form collection
					if (addtoFormsCollection)
					{
						// Keyed by strFormId, the key the indexer looks up, and Add throws if
						// that id is already cached, which surfaces as the wrapped exception
						// below.
						_formsDict.Add(strFormId, curFormObject);
					}

					//	Set form mediator
					curFormObject.Mediator = this._mediator;

					//	Return form object
					return curFormObject;
				}

			}
			catch (Exception ex)
			{
				// Every failure, such as a missing file, bad XML or a duplicate key, is rethrown
				// as a plain Exception carrying the form id and the original message; the original
				// exception is not attached.
				throw new Exception(string.Format(CultureInfo.InvariantCulture, "Error while creating '{0}' form : {1}", strFormId, ex.Message));
			}            
		}

		//Adds association of form Id with a form type. This corresponding type is used to search methods of the form object
		public virtual void AddFormType(string formId, Type formType)
		{
			// Registering again overwrites the earlier type; it affects only forms deserialized
			// after this call.
			_formClassTypesDict[formId] = formType;
		}

		//Adds form instance to the forms collection - This instance could be of a form or form derived from form
		public virtual bool AddFormInstance(string formId, Form formObject)
		{
			if (formObject == null)
			{
				return false;
			}

			// Replaces any cached form under this key and records its runtime type, so a later
			// CreateForm for the same id deserializes into the same class.
			_formsDict[formId] = formObject;
			_formClassTypesDict[formId] = formObject.GetType();

			return true;
		}

		//Clear collection
		public virtual void Clear()
		{
			// Only cached forms are dropped; registered types stay, so forms loaded afterwards
			// still deserialize as their registered classes.
			_formsDict.Clear();
		}
		//Gets form object based on id
		internal Form SearchForm(string formId)
		{
			// A direct key hit wins; otherwise all cached forms are scanned for one whose own Id
			// matches, which finds forms stored under a different key by AddFormInstance.
			Form curForm = this[formId, false];
			if (curForm == null)
			{
				var formObjColl = from key in _formsDict.Keys
								  where _formsDict[key].Id == formId
								  select key;
				// When several cached forms carry the same Id, the first key in enumeration order
				// is used.
				if (formObjColl.Count() > 0 && formObjColl.First() != null)
				{
					curForm = this[formObjColl.First(), false];
				}
			}
			return curForm;
		}
    }
    #endregion

    #region ======  Classes ======

	/// <summary>
	/// Represents an event handler.
	/// </summary>
	[Serializable, XmlRoot("handler")]
	[ComVisible(false)]
	public class Handler : FmlElementBase
	{
		#region ======  Variables ======		
		/// <summary>
		/// Unset values stay Invalid or null so XmlSerializer leaves those attributes out.
		/// </summary>
		private BoolOptions _notify = BoolOptions.Invalid;
		private string _strSource = null;
		private string _strTarget = null;
		#endregion

		#region ======  Constructors ======
		/// <summary>
		/// Constructor
		/// </summary>
		public Handler()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="id">Element id</param>
		public Handler(string id)
			: base(id)
		{
		}
		/// <summary>
		/// Clone the handler
		/// </summary>
		public override object Clone()
		{
			Handler eObj = (Handler)this.MemberwiseClone();
			eObj = (Handler)base.Clone();
			return eObj;
		}
		#endregion

		#region ======  Properties ======
		/// <summary>
		/// Notify property
		/// </summary>
		[DefaultValue(BoolOptions.Invalid)]
		[XmlAttribute(AttributeName = "notify")]
		public BoolOptions Notify
		{
			get { return _notify; }
			set { base.SetPropertyValue<BoolOptions>(ref _notify, value); }
		}		
		/// <summary>
		/// Gets/sets 'source' Attribute
		/// </summary>
		[XmlAttribute(AttributeName = "source")]
		public string Source
		{
			get { return _strSource; }
			set { base.SetPropertyValue<string>(ref _strSource, value); }
		}
		/// <summary>
		/// Gets/sets 'target' Attribute
		/// </summary>
		[XmlAttribute(AttributeName = "target")]
		public string Target
		{
			get { return _strTarget; }
			set { base.SetPropertyValue<string>(ref _strTarget, value); }
		}

		#endregion
	}
	/// <summary>
	/// Represents a collection of handler.
	/// </summary>
	[Serializable, XmlRoot("handlers"), ComVisible(false)]
	public class Handlers : FmlDictionary
	{
		/// <summary>
		/// Gets/sets 'handler' Element
		/// </summary>
		[XmlElement("handler", typeof(Handler))]
		public virtual Handler[] Handler
		{
			// The array form is rebuilt from, and written back into, the underlying dictionary on
			// every access.
			get { return base.ValuesToArray<Handler>(); }
			set { base.ArrayToDictionary(value); }
		}

		/// <summary>
		/// Gets/sets the handler based on the name
		/// </summary>
		/// <param name="name">Name of the Handler to access</param>
		[XmlIgnore]
		public new Handler this[string name]
		{
			// Hides the base indexer to return a typed Handler; the cast throws if the entry under
			// that name is another element type.
			get { return (Handler)base[name]; }
			set { base[name] = value; }
		}
	}
	/// <summary>
	/// Represents keypad control
	/// </summary>
	[Serializable, XmlRoot("keypad"), ComVisible(false)]
    public class Keypad : Control
    {
		#region ======  Variables ======
		private string _strLabel = null;
		private string _strText = null;
		private string _strHelpText = null;
		private string _strFormat = null;
		private string _onEnter = null;
		private string _onLeave = null;

		/// <summary>
		/// Unset state is Invalid or -1, each matching the DefaultValue on its property so the
		/// attribute is left out when unchanged.
		/// </summary>
		private BoolOptions _enabled = BoolOptions.Invalid;
		private int _tabIndex = -1;
		private KeypadStyles _style = KeypadStyles.Invalid;
		private ShowEllipsisOptions _showEllipsis = ShowEllipsisOptions.Invalid;
		#endregion

		#region ======  Constructors ======
		/// <summary>
		/// Constructor
		/// </summary>
		public Keypad()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="id">Element id</param>
		public Keypad(string id)
			: base(id)
		{
		}
		/// <summary>
		/// Clone the Keypad
		/// </summary>
		public override object Clone()
		{
			Keypad eObj = (Keypad)this.MemberwiseClone();
			eObj = (Keypad)base.Clone();
			return eObj;
		}
		#endregion

		#region ======  Properties ======
		/// <summary>
		/// Label of control, is visible
		/// </summary>
		[XmlAttribute(AttributeName = "label")]
		public virtual string Label
		{
			get
			{
				return _strLabel;
			}
			set
			{
				base.SetPropertyValue<string>(ref _strLabel, value);
			}
		}
		/// <summary>
		/// Control text value, Not visible
		/// </summary>
		[XmlAttribute(AttributeName = "text")]
		public virtual string Text
		{
			get
			{
				return _strText;
			}
			set
			{
				base.SetPropertyValue<string>(ref _strText, value);
			}
		}
		/// <summary>
		/// Enabled status, it could be invalid/true/false
		/// </summary>
		[XmlAttribute(AttributeName = "enabled")]
		[DefaultValue(BoolOptions.Invalid)]
		public virtual BoolOptions Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				base.SetPropertyValue<BoolOptions>(ref _enabled, value);
			}
		}
		/// <summary>
		/// Gets/Sets helptext
		/// </summary>
		[XmlAttribute(AttributeName = "helpText")]
		public virtual string HelpText
		{
			get
			{
				return _strHelpText;
			}
			set
			{
				base.SetPropertyValue<string>(ref _strHelpText, value);
			}
		}
		/// <summary>
		/// Gets/sets the control in-the-tabOrder
		/// </summary>
		[XmlAttribute(AttributeName = "tabIndex")]
		[DefaultValue(-1)]
		public virtual int TabIndex
		{
			get
			{
				return _tabIndex;
			}
			set
			{
				base.SetPropertyValue<int>(ref _tabIndex, value);
			}
		}
		[DefaultValue(KeypadStyles.Invalid)]
		[XmlAttribute(AttributeName = "style")]
		public virtual KeypadStyles Style
		{
			get
			{
				return _style;
			}
			set
			{
				base.SetPropertyValue<KeypadStyles>(ref _style, value);
			}
		}
		[XmlAttribute(AttributeName = "format")]
		public virtual string Format
		{
			get
			{
				return _strFormat;
			}
			set
			{
				base.SetPropertyValue<string>(ref _strFormat, value);
			}
		}		
		[DefaultValue(ShowEllipsisOptions.Invalid)]
		[XmlAttribute(AttributeName = "showEllipsis")]
		public virtual ShowEllipsisOptions ShowEllipsis
		{
			get
			{
				return _showEllipsis;
			}
			set
			{
				base.SetPropertyValue<ShowEllipsisOptions>(ref _showEllipsis, value);
			}
		}
		/// <summary>
		/// Event handler for OnEnter event.
		/// </summary>
		[XmlAttribute(AttributeName = "onEnter")]
		public virtual string OnEnter
		{
			get
			{
				return _onEnter;
			}
			set
			{
				base.SetPropertyValue<string>(ref _onEnter, value);
			}
		}
		/// <summary>
		/// Event handler for OnLeave event.
		/// </summary>
		[XmlAttribute(AttributeName = "onLeave")]
		public virtual string OnLeave
		{
			get
			{
				return _onLeave;
			}
			set
			{
				base.SetPropertyValue<string>(ref _onLeave, value);
			}
		}
		#endregion
    }
	/// <summary>
	///Represents label control
	/// </summary>
	[Serializable, XmlRoot("label"), ComVisible(false)]
    public class Label : Control
    {
        #region ======  Variables ======
        /// <summary>
        /// True when the text color was given as 'Auto'; it then takes precedence over _textColor
        /// in both color getters.
        /// </summary>
        private bool _isAutoColorSpecified = false;

        private string _strText = null;
        /// <summary>
        /// Marker written out for automatic color and compared case-insensitively when the color
        /// string is set.
        /// </summary>
        private string _autoColor = "Auto";

        private ControlTextAlign _textAlign = ControlTextAlign.Invalid;
        /// <summary>
        /// Defaults to white, which serializes as #FFFFFF unless Auto is set.
        /// </summary>
        private Color _textColor = Color.White;

        private BoolOptions _enabled = BoolOptions.Invalid;
        private ImageStyles _imageStyle = ImageStyles.Invalid;
        private BoolOptions _showColon = BoolOptions.Invalid;
        private BoolOptions _ignoreLF = BoolOptions.Invalid;
        private ShowEllipsisOptions _showEllipsis = ShowEllipsisOptions.Invalid;
        #endregion

        #region ======  Constructors ======
        /// <summary>
        /// Constructor
        /// </summary>
        public Label()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Element id</param>
        public Label(string id)
            : base(id)
        {
        }
        /// <summary>
        /// Clone the Label
        /// </summary>
        public override object Clone()
        {
            Label eObj = (Label)this.MemberwiseClone();
            eObj = (Label)base.Clone();
            return eObj;
        }
        #endregion

        #region ======  Properties ======

        /// <summary>
        /// Text of the control, Could be visible to user
        /// </summary>
        [XmlAttribute(AttributeName = "text")]
        public virtual string Text
        {
            get { return _strText; }
            set { base.SetPropertyValue<string>(ref _strText, value); }
        }
		/// <summary>
		/// Aligns the control in the FML rendering.
		/// </summary>
        [DefaultValue(ControlTextAlign.Invalid)]
        [XmlAttribute(AttributeName = "textAlign")]
        public virtual ControlTextAlign TextAlign
        {
            get { return _textAlign; }
            set { base.SetPropertyValue<ControlTextAlign>(ref _textAlign, value); }
        }
		/// <summary>
		/// Color of the text property.
		/// This color will override the Label color.
		/// </summary>
		[XmlIgnore]
        public virtual Color TextColor
        {
            get
            {
                // In Auto mode the code-facing color is Color.Empty, whatever _textColor holds.
                if (_isAutoColorSpecified)
                {
                    return Color.Empty;
                }
                return _textColor;
            }
            // Setting TextColor directly does not clear Auto mode, so the getter keeps returning
            // Color.Empty until TextColorString is set to a non-Auto value.
            set { base.SetPropertyValue<Color>(ref _textColor, value); }
        }
		/// <summary>
		/// Color of the text property in html format.
		/// This color will override the Label color.
		/// </summary>
        [XmlAttribute(AttributeName = "textColor")]
        public virtual string TextColorString
        {
            get
            {
                if (_isAutoColorSpecified)
                {
                    return _autoColor;
                }
                // Rebuilding from R, G and B drops alpha and the named-color flag, so ToHtml
                // yields #RRGGBB; set from 'Red', it reads back as #FF0000.
                Color c = Color.FromArgb(_textColor.R, _textColor.G, _textColor.B);
                return ColorTranslator.ToHtml(c);
            }
            set
            {
                // 'auto' in any letter case selects Auto mode; any other text goes to
                // ColorTranslator.FromHtml, which throws on text it cannot parse.
                if (string.Compare(value, _autoColor, true) == 0)
                {
                    base.SetPropertyValue<Color>(ref _textColor, Color.Empty);
                    _isAutoColorSpecified = true;
                }
                else
                {
                    // Setting an explicit color clears Auto mode, so the last textColor assigned
                    // wins.
                    base.SetPropertyValue<Color>(ref _textColor, ColorTranslator.FromHtml(value));
                    _isAutoColorSpecified = false;
                }
            }
        }
        [XmlAttribute(AttributeName = "enabled")]
        [DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions Enabled
        {
            get { return _enabled; }
            set { base.SetPropertyValue<BoolOptions>(ref _enabled, value); }
        }
        [DefaultValue(ImageStyles.Invalid)]
        [XmlAttribute(AttributeName = "imageStyle")]
        public virtual ImageStyles ImageStyle
        {
            get { return _imageStyle; }
            set { base.SetPropertyValue<ImageStyles>(ref _imageStyle, value); }
        }
        [XmlAttribute(AttributeName = "showColon")]
        [DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions ShowColon
        {
            get { return _showColon; }
            set { base.SetPropertyValue<BoolOptions>(ref _showColon, value); }
        }
		/// <summary>
		/// Append a linefeed to the rendered string
		/// </summary>
		[DefaultValue(BoolOptions.Invalid)]
		[XmlAttribute(AttributeName = "ignoreLF")]
		public virtual BoolOptions IgnoreLF
		{
			get { return _ignoreLF; }
			set { base.SetPropertyValue<BoolOptions>(ref _ignoreLF, value); }
		}
        [XmlAttribute(AttributeName = "showEllipsis")]
        [DefaultValue(ShowEllipsisOptions.Invalid)]
        public virtual ShowEllipsisOptions ShowEllipsis
        {
            get { return _showEllipsis; }
            set { base.SetPropertyValue<ShowEllipsisOptions>(ref _showEllipsis, value); }
        }
		#endregion

    }
	/// <summary>
	/// Represents line control
	/// </summary>
	[Serializable, XmlRoot("line"), ComVisible(false)]
    public class Line : Control
    {
        #region ======  Variables ======
        /// <summary>
        /// A line's only property; Invalid keeps the style attribute out of the XML.
        /// </summary>
        private LineStyles _style = LineStyles.Invalid;
        #endregion

        #region ======  Constructors ======
        /// <summary>
        /// Constructor
        /// </summary>
        public Line()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">Element id</param>
        public Line(string id)
            : base(id)
        {
        }
        /// <summary>
        /// Clone the Line
        /// </summary>
        public override object Clone()
        {
            Line eObj = (Line)this.MemberwiseClone();
            eObj = (Line)base.Clone();
            return eObj;
        }
        #endregion

        #region ======  Properties ======
		/// <summary>
		/// Line siyle property
		/// </summary>
        [DefaultValue(LineStyles.Invalid)]
        [XmlAttribute(AttributeName = "style")]
        public virtual LineStyles Style
        {
            get { return _style; }
            set { base.SetPropertyValue<LineStyles>(ref _style, value); }
        }
        #endregion
    }
    #endregion   
}
