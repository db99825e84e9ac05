/*
 * Describes a single checkbox serialized as a <checkbox> element. It holds the text, label,
 * layout, checked and enabled state, help text, tab order, ellipsis option and the name of an
 * onClick callback. Every property writes through the inherited SetPropertyValue helper, and the
 * -1 and Invalid field initializers mirror the DefaultValue attributes so XmlSerializer omits
 * unset values. Beyond storage and cloning it adds no logic.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace obleVex
{
	/// <summary>
    /// Represents a checkbox option.
	/// </summary>
    /// <example>
    /// A checkbox view item part in the Fullpage S2 Checkboxes screen that is used to toggle 
    /// the Barcode Zone option under the Fullpage S2 screen.
    /// <code language="XML">
    /// <![CDATA[
    ///     <phfcheckbox id="ckboxFullpageS2Barcode1">
    ///			<checkbox id="ckboxS2barcode1" text="Barcode Zone" onClick="onS2BarcodeZoneChanged"/>
    ///	    </phfcheckbox>
    /// ]]>
    /// </code>
    /// </example>
    [Serializable]
	[XmlRoot( ElementName="checkbox")]
    [ComVisible(false)]
	public class CheckBox : Control
	{
		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		public CheckBox ()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
        /// <param name="id">The unique string representing this control.</param>
		public CheckBox (string id)
			: base(id)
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
			CheckBox result = ( CheckBox ) MemberwiseClone();

			// The returned copy is the one made by Control.Clone; CheckBox's own fields are
			// strings, ints and enums, so no further copy step is added here.
			result  = ( CheckBox ) base.Clone ( );
			
			return result;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the Text associated with this Control.
		/// </summary>
		[XmlAttribute( AttributeName="text")]
		public virtual string Text
		{
			// Written as the "text" attribute, separate from the "label" attribute below; the
			// example in the class summary sets only text.
			get { return _strText; }
            set { this.SetPropertyValue<string>(ref _strText, value); }
		}

		/// <summary>
		/// The text to be used a label for this checkbox.
		/// </summary>
		[XmlAttribute ( AttributeName="label")]
		public virtual string Label
		{
			get { return _strLabel; }
            set { this.SetPropertyValue<string>(ref _strLabel, value); }
		}
		
		/// <summary>
		/// The alignment of the label for this object.
		/// </summary>
		[ XmlAttribute ( AttributeName = "labelAlign" )]
		[ DefaultValue ( ControlLabelAlign.Invalid )]
		public virtual ControlLabelAlign LabelAlign
		{
			get { return _labelAlign; }
            set { this.SetPropertyValue<ControlLabelAlign>(ref _labelAlign, value); }
		}

		/// <summary>
		/// The width of the label box.
		/// </summary>
		[ DefaultValue(-1)]
        [XmlAttribute(AttributeName = "labelWidth")]
        public virtual int LabelWidth
        {
            // -1 is both the initial value and the DefaultValue, so it is never written to the
            // XML.
            get { return _labelWidth; }
            set { this.SetPropertyValue<int>(ref _labelWidth, value); }
        }

		/// <summary>
		/// Whether the toggle is checked or not.
		/// </summary>
		[DefaultValue(BoolOptions.Invalid)]
		[XmlAttribute(AttributeName="checked")]
		public virtual BoolOptions Checked
		{
			// Invalid, the initial value, is omitted from the XML, so a newly made checkbox writes
			// no checked attribute at all.
			get { return _checked; }
            set { this.SetPropertyValue<BoolOptions>(ref _checked, value); }
		}

        /// <summary>
        /// Whether this control should be enabled in the UI, given appropriate permissions.
        /// </summary>
        [XmlAttribute(AttributeName = "enabled")]
        [DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions Enabled
        {
            get { return _enabled; }
            set { this.SetPropertyValue<BoolOptions>(ref _enabled, value); }
        }

        /// <summary>
        /// Associated Help text, to be used in the status area.
        /// </summary>
        [XmlAttribute(AttributeName = "helpText")]
        public virtual string HelpText
        {
            // Plain text with no DefaultValue; a null value is simply not written.
            get { return _strHelpText; }
            set { this.SetPropertyValue<string>(ref _strHelpText, value); }
        }

        /// <summary>
        /// The tab order in which the object receives focus when the TAB key is pressed.
        /// </summary>
        [DefaultValue(-1)]
        [XmlAttribute(AttributeName = "tabIndex")]
        public virtual int TabIndex
        {
            get { return _tabIndex; }
            set { this.SetPropertyValue<int>(ref _tabIndex, value); }
        }

        /// <summary>
        /// Indicates whether or not to truncate the item's display text.
        /// </summary>
        [DefaultValue(ShowEllipsisOptions.Invalid)]
        [XmlAttribute(AttributeName = "showEllipsis")]
        public virtual ShowEllipsisOptions ShowEllipsis
        {
            // Invalid is the DefaultValue, so only an explicit choice is written as showEllipsis.
            get { return _showEllipsis; }
            set { this.SetPropertyValue<ShowEllipsisOptions>(ref _showEllipsis, value); }
        }

        /// <summary>
        /// A callback function to run when the checkbox is clicked
        /// </summary>
        [XmlAttribute(AttributeName = "onClick")]
        public virtual string OnClick
        {
            // Only the callback's name is stored, as in onClick="onS2BarcodeZoneChanged" from the
            // summary example; nothing here checks that it names an existing function.
            get { return _onClick; }
            set { this.SetPropertyValue<string>(ref _onClick, value); }
        }
        #endregion

        #region Private Variables
        private string          _strText;
        private string          _strLabel;
        private string          _strHelpText;
        private string          _onClick;
        /// <summary>
        /// Strings start null, which XmlSerializer also leaves out; the -1 and Invalid initializers
        /// must stay in step with the DefaultValue attributes above.
        /// </summary>
        private BoolOptions     _checked = BoolOptions.Invalid;
		private ControlLabelAlign	_labelAlign = ControlLabelAlign.Invalid;
		private int				_labelWidth = -1;
		private BoolOptions		_enabled = BoolOptions.Invalid;
		private int				_tabIndex = -1;
		private ShowEllipsisOptions _showEllipsis = ShowEllipsisOptions.Invalid;
        #endregion
	}
}
