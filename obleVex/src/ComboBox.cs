/*
 * Describes a combo box serialized as a <combobox> element, built on ListControlBase for its item
 * dictionary, label, selection and tab-order values. Items are written as <item> elements of type
 * ImageItem through ItemsWithImages. The class adds the default text, label alignment, style,
 * required, autocomplete, image, image style, notify and clear flags, and the onSearch, onEnter
 * and onLeave callback names. All setters go through SetPropertyValue except Image and
 * NotifyAlways, which assign their fields directly. Enum fields start at Invalid to match their
 * DefaultValue attributes, so unset options stay out of the XML.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace obleVex
{
	/// <summary>
    /// Represents a combo box.
	/// </summary>
    [Serializable]
    [XmlRoot(ElementName = "combobox")]
    [ComVisible(false)]
	public class ComboBox : ListControlBase
	{
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
		public ComboBox()
		{

		}
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">The unique string representing this control.</param>
		public ComboBox ( string id ) : base ( id )
		{
		}
        #endregion

        #region Control Overrides
		/// <summary>
		/// Creates a new copy of this object.
		/// </summary>
		/// <returns>A new copy of this object.</returns>
		public override Object	Clone ( )
		{
			ComboBox result = ( ComboBox ) MemberwiseClone();

			// ListControlBase.Clone, reached through base.Clone, gives the copy its own cloned
			// item dictionary; the remaining fields are strings and enums, so no further copy step
			// is needed.
			result  = ( ComboBox ) base.Clone ( );
			
			return result;
		}
        #endregion 

		#region Public Properties
		/// <summary>
		/// The default text to be placed in the ComboBox.
		/// </summary>
		[XmlAttribute(AttributeName="text")]
		public virtual string Text
		{
			// Default text for the box, held apart from the inherited SelectedText and
			// SelectedIndex; nothing here ties them together.
			get { return _strText; }
            set { this.SetPropertyValue<string>(ref _strText, value); }
		}
       
		/// <summary>
		/// The alignment of the label for this object.
		/// </summary>
		[XmlAttribute(AttributeName="labelAlign")]
		[DefaultValue(ControlLabelAlign.Invalid)]
		public virtual ControlLabelAlign LabelAlign
		{
			get { return _labelAlign; }
            // Same labelAlign attribute and Invalid default as in ToggleSet and CheckBox.
            set { this.SetPropertyValue<ControlLabelAlign>(ref _labelAlign, value); }
		}

		/// <summary>
		/// What type of combo box to display.
		/// </summary>
		[XmlAttribute(AttributeName="style")]
		[DefaultValue(ComboboxStyles.Invalid)]
		public virtual ComboboxStyles Style
		{
			get { return _style; }
            // Invalid, which is both the initial value and the DefaultValue, keeps the style
            // attribute out of the XML.
            set { this.SetPropertyValue<ComboboxStyles>(ref _style, value); }
		}
        
        /// <summary>
        /// Indicates if the control is required or not.
        /// </summary>
        [XmlAttribute( AttributeName = "required")]
        [DefaultValue ( BoolOptions.Invalid )]
        public virtual BoolOptions Required
        {
            get { return _required; }
            // Invalid keeps the required attribute out; nothing in this class enforces that a
            // selection is made.
            set { this.SetPropertyValue<BoolOptions>(ref _required, value); }
        }

        /// <summary>
        /// If the Style of the combo box is ComboboxStyle.Editable, this specifies 
        /// whether to try and autocomplete Text typed by the user.
        /// </summary>
		[XmlAttribute(AttributeName="autoComplete")]
		[DefaultValue(BoolOptions.Invalid)]
		public virtual BoolOptions AutoComplete
		{
			get { return _autoComplete; }
            // Stored independently of Style; the Editable condition in the summary is not checked
            // here, so any value is kept and serialized.
            set { this.SetPropertyValue<BoolOptions>(ref _autoComplete, value); }
		}

		/// <summary>
		/// Image to be shown on the combo-box.
		/// </summary>
		[XmlAttribute(AttributeName="image")]
		public virtual string Image
		{
			get { return _strImage; }
            // Image has no DefaultValue attribute, so only a null value is left out of the XML.
            set { _strImage = value; }
		}

		/// <summary>
		/// How the images will be displayed for this listbox.
		/// This can be either ImageStyles.Pixelated, ImageStyles.VectorGraphics, or ImageStyles.Invalid.
		/// If ImageStyles.Invalid is supplied, then the image specified in the config file is used.
		/// </summary>
		[DefaultValue(ImageStyles.Invalid)]
		[XmlAttribute ( AttributeName="imageStyle" )]
		public virtual ImageStyles ImageStyle
		{
			// Invalid, the default, is omitted from the XML; the config-file fallback the summary
			// describes is not handled in this class.
			get { return _imageStyle; }
            set { this.SetPropertyValue<ImageStyles>(ref _imageStyle, value); }
		}


		/// <summary>
		/// Should the selected item be changed only on value change or always.
		/// </summary>
		[XmlAttribute(AttributeName="notifyAlways")]
		[DefaultValue(BoolOptions.Invalid)]
		public virtual BoolOptions NotifyAlways
		{
			get { return _notifyAlways; }
			set { _notifyAlways = value; }
		}

		/// <summary>
		/// Should the clear the combomomobox or not in the case of not found value specified in selectedIndex
		/// </summary>
		[DefaultValue(BoolOptions.Invalid)]
		[XmlAttribute(AttributeName="clear")]
		public virtual BoolOptions Clear
		{
			get { return _clear; }
            set { this.SetPropertyValue<BoolOptions>(ref _clear, value); }
		}

		/// <summary>
		/// List of items to populate the combo-box with.
		/// </summary>
        [XmlElement( typeof( ImageItem ), ElementName = "item")]
        public virtual ImageItem[] ItemsWithImages
        {
            // Each read builds an ImageItem array from the inherited dictionary, and each write
            // passes the array to ArrayToDictionary; on load, XmlSerializer assigns the whole
            // deserialized array through this setter.
            get { return ItemsDictionary.ValuesToArray<ImageItem>(); }
            set { ItemsDictionary.ArrayToDictionary(value); }
        }

        /// <summary>
        /// A callback function to call when the user is searching 
        /// a combobox with autoComplete set to true.  The function being
        /// called needs to have the following signature:
        /// 
        /// myFunctionName(searchString)
        ///       
        /// where searchString is a string indicating what the user typed into the combobox.
        /// 
        /// This function will override the onEnter callback.
        /// </summary>
        [XmlAttribute(AttributeName = "onSearch")]
        public virtual string OnSearch
        {
            get { return _onSearch; }
            // Holds only the callback's name; the precedence over onEnter described above is not
            // applied in this class.
            set { this.SetPropertyValue<string>(ref _onSearch, value); }
        }

        /// <summary>
        /// A callback function to call when the user has selected or 
        /// typed text into a combobox, and has pressed enter.  The function being
        /// called needs to have the following signature:
        /// 
        /// myFunctionName(searchString)
        ///       
        /// where searchString is a string indicating what the user typed into the combobox.
        /// 
        /// </summary>
        [XmlAttribute(AttributeName = "onEnter")]
        public virtual string OnEnter
        {
            get { return _onEnter; }
            set { this.SetPropertyValue<string>(ref _onEnter, value); }
        }

        /// <summary>
        /// A callback function to call when the user is changing 
        /// focusing away from the combobox.  The function being
        /// called needs to have the following signature:
        /// 
        /// myFunctionName(searchString)
        ///       
        /// where searchString is a string indicating what the user typed into the combobox.
        /// </summary>
        [XmlAttribute(AttributeName = "onLeave")]
        public virtual string OnLeave
        {
            get { return _onLeave; }
            set { this.SetPropertyValue<string>(ref _onLeave, value); }
        }


		#endregion

        #region Private Variables
        /// <summary>
        /// String fields start null, which XmlSerializer leaves out; enum fields start at Invalid,
        /// and each initializer must match its property's DefaultValue attribute or unset values
        /// would be written.
        /// </summary>
        private string _strText;
        private string _onSearch;
        private string _strImage;
        private string _onEnter;
        private string _onLeave;
        private ControlLabelAlign _labelAlign   = ControlLabelAlign.Invalid;
        private ComboboxStyles _style           = ComboboxStyles.Invalid;
        private BoolOptions _required           = BoolOptions.Invalid;
        private BoolOptions _autoComplete       = BoolOptions.Invalid;
        private BoolOptions _notifyAlways       = BoolOptions.Invalid;
        private BoolOptions _clear              = BoolOptions.Invalid;
        private ImageStyles _imageStyle         = ImageStyles.Invalid;
        #endregion
    }
}
