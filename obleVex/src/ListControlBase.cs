/*
 * Abstract base for list-style controls described in XML. It keeps the items in an FmlDictionary,
 * which subclasses expose as serialized arrays, and adds label, tab order, enabled state, help
 * text, selection and callback-name attributes. Every settable value except SelectedIndex goes
 * through the inherited SetPropertyValue helper. Numeric fields start at -1 and option fields at
 * Invalid, matching their DefaultValue attributes, so XmlSerializer leaves unset attributes out of
 * the output.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace obleVex
{
	/// <summary>
    /// Represents a clickable list of items.
	/// </summary>
    /// <Remarks>
    /// Individual items can be added and removed from the list.  Each item is 
    /// uniquely identified by its ID.  Note that this ID is a valid FML
    /// identifier - it starts with a letter and contains only letters, digits and
    /// underscore characters.
    /// </Remarks>
    [ComVisible(false)]
	public abstract class ListControlBase  : Control
	{
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
		public ListControlBase ()
        {
            // Created in each constructor, so ItemsDictionary is not null right after
            // construction; the subclasses' ItemsWithImages accessors use it directly.
            this.ItemsDictionary = new FmlDictionary();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">The unique string representing this control.</param>
        public ListControlBase(string id)  : base ( id )
        {
            this.ItemsDictionary = new FmlDictionary();
        }
        #endregion

        #region Control overrides
		/// <summary>
		/// Creates a new copy of this object.
		/// </summary>
		/// <returns>A new copy of this object.</returns>
		public override Object	Clone ( )
		{
			ListControlBase result = ( ListControlBase ) MemberwiseClone();

			result  = ( ListControlBase ) base.Clone ( );
            // Gives the copy the result of this dictionary's Clone, so the two objects hold
            // distinct dictionaries as long as that Clone returns a new instance.
            result.ItemsDictionary = (FmlDictionary)this.ItemsDictionary.Clone();
			
			return result;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The text used as a label for the toggle set.
		/// </summary>
		[XmlAttribute(AttributeName="label")]
		public virtual string Label
		{
			get { return _strLabel; }
            set { this.SetPropertyValue<string>(ref _strLabel, value); }
		}

        /// <summary>
        /// The tab order in which the object receives focus when the TAB key is pressed.
        /// </summary>
        [DefaultValue(-1)]
        [XmlAttribute( AttributeName="tabIndex" )]
        public virtual int TabIndex
        {
            // -1 means no tab index is set, and it is dropped from the XML because it equals the
            // DefaultValue.
            get { return _tabIndex; }
            set { this.SetPropertyValue<int>(ref _tabIndex, value); }
        }

        /// <summary>
        /// Whether this control should be enabled in the UI, given appropriate permissions.
        /// </summary>
        [DefaultValue(BoolOptions.Invalid)]
        [XmlAttribute( AttributeName="enabled" )]
        public virtual BoolOptions Enabled
        {
            get { return _enabled; }
            set { this.SetPropertyValue<BoolOptions>(ref _enabled, value); }
        }

        /// <summary>
        /// The Text to be displayed in the status area.
        /// </summary>
        [XmlAttribute(AttributeName = "helpText")]
        public virtual string HelpText
        {
            get { return _strHelpText; }
            set { this.SetPropertyValue<string>(ref _strHelpText, value); }
        }

        /// <summary>
        /// A list of items, stored as a dictionary.
        /// </summary>
        [XmlIgnore()]
        public virtual FmlDictionary ItemsDictionary { get; set; }

        /// <summary>
        /// The index of the selected item, as a string.
        /// </summary>
        [XmlAttribute(AttributeName="selectedIndex", DataType="integer")]
        public virtual string SelectedIndexString
        {
            // Kept as a string because XmlSerializer maps the XSD integer type, which is unbounded
            // in size, to string; SelectedIndex below converts it.
            get { return _selectedIndexString; }
            set { this.SetPropertyValue<string>(ref _selectedIndexString, value); }
        }

        /// <summary>
        /// The index of the selected item.
        /// </summary>
        [XmlIgnore()]
        public virtual int SelectedIndex
        {
            get
            {
                // Null or empty text means nothing is selected and reads as -1.
                if (String.IsNullOrEmpty(_selectedIndexString))
                    return -1;

                // Parsed with Convert.ToInt32, so "3" reads as 3, while text that is not a whole
                // number within Int32 range throws FormatException or OverflowException.
                return Convert.ToInt32(_selectedIndexString);
            }
            set
            {
                // Written straight to the backing field as decimal text, so setting 4 makes
                // SelectedIndexString "4"; -1 is stored as "-1", which also reads back as -1.
                _selectedIndexString = value.ToString();
            }
        }

        /// <summary>
        /// Stores the value of the item selected by the user.
        /// </summary>
        [XmlAttribute(AttributeName="selectedText")]
        public virtual string SelectedText
        {
            // Stored independently of SelectedIndex and SelectedTag; nothing here keeps the three
            // selection values consistent with each other or with the items.
            get { return _strSelectedText; }
            set { this.SetPropertyValue<string>(ref _strSelectedText, value); }
        }

        /// <summary>
        /// Stores the tag of the item selected by the user.
        /// </summary>
        [XmlAttribute(AttributeName="selectedTag")]
        public virtual string SelectedTag
        {
            get { return _strSelectedTag; }
            set { this.SetPropertyValue<string>(ref _strSelectedTag, value); }
        }

        /// <summary>
        /// Indicates whether or not to truncate the item's display text.
        /// </summary>
        [DefaultValue(ShowEllipsisOptions.Invalid)]
        [XmlAttribute(AttributeName = "showEllipsis")]
        public virtual ShowEllipsisOptions ShowEllipsis
        {
            get { return _showEllipsis; }
            set { this.SetPropertyValue<ShowEllipsisOptions>(ref _showEllipsis, value); }
        }
        
        /// <summary>
        /// Sets the width of the list's label.  If not set, the 
        /// default width is used.
        /// </summary>
        [DefaultValue(-1)]
        [XmlAttribute(AttributeName="labelWidth")]
        public virtual int LabelWidth
        {
            get { return _labelWidth; }
            set { this.SetPropertyValue<int>(ref _labelWidth, value); }
        }

        /// <summary>
        /// Specifies a callback function to run when an item in the list is selected.
        /// </summary>
        [XmlAttribute(AttributeName = "onSelect")]
        public virtual string OnSelect
        {
            get { return _onSelect; }
            // Holds a callback name as text, which this class only stores and serializes.
            set { this.SetPropertyValue<string>(ref _onSelect, value); }
        }
		#endregion

        #region Private Variables
        private string _strLabel;
        private string _strHelpText;
        private string _selectedIndexString;
        private string _strSelectedText;
        private string _strSelectedTag;
        private string _onSelect;
        /// <summary>
        /// These -1 and Invalid initial values must stay equal to the DefaultValue attributes, or
        /// XmlSerializer would write attributes that were never set.
        /// </summary>
        private int _tabIndex = -1;
        private BoolOptions _enabled = BoolOptions.Invalid;
        private ShowEllipsisOptions _showEllipsis = ShowEllipsisOptions.Invalid;
        private int _labelWidth = -1;
        #endregion
    }
}
