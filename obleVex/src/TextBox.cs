/*
 * Describes a textbox control node of a form as XML attributes: text, format, length and range
 * limits, spin interval, several option flags and event handler names, plus item children. Each
 * attribute setter except NotifyAlways goes through the base class SetPropertyValue. Items is a
 * view over the inherited ItemsDictionary.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace obleVex
{
	[ComVisible(false)]
    [Serializable]
	public class TextBox : ListControlBase
	{
		#region Private Variables
		/// <summary>
		/// Text and Format carry no DefaultValue, so XmlSerializer writes them whenever they are
		/// not null, including when they hold an empty string.
		/// </summary>
		private string _strText;
		/// <summary>
		/// Enum fields start at Invalid, which is also their property's DefaultValue, so
		/// XmlSerializer leaves those attributes out until another value is set.
		/// </summary>
		private TextboxLabelAlign _labelAlign = TextboxLabelAlign.Invalid;
		private TextboxStyles _style = TextboxStyles.Invalid;
		private string _strFormat;
		/// <summary>
		/// Each numeric limit, and the spin interval, starts at -1, the value named in DefaultValue
		/// on its property.
		/// </summary>
		private long _minLength = -1;
		private long _maxLength = -1;
		private long _minRange = -1;
		private long _maxRange = -1;
		private int _spinInterval = -1;
		private BoolOptions _autoComplete = BoolOptions.Invalid;
		private BoolOptions _multiLine = BoolOptions.Invalid;
		private BoolOptions _required = BoolOptions.Invalid;
		private string _onSearch;
		private string _onEnter;
		private string _onLeave;
		private BoolOptions _notifyAlways = BoolOptions.Invalid;
		private BoolOptions _ignoreLF = BoolOptions.Invalid;
		private BoolOptions _clear = BoolOptions.Invalid;
		private BoolOptions _showDropList = BoolOptions.Invalid;
		#endregion 

		#region Constructor
		public TextBox()
			: base()
		{
		}

		public TextBox(string id) : base(id) { }
		#endregion
		
		#region ICloneable member

		/// <summary>
		/// The result is the object returned by the base class Clone, cast to TextBox.
		/// </summary>
		public override object Clone()
		{
			TextBox txtBoxCloneObject =(TextBox)this.MemberwiseClone();
			txtBoxCloneObject = (TextBox)base.Clone();
			return txtBoxCloneObject;
		}
		
		#endregion

		#region Public Properties

		/// <summary>
		/// Represents the LabelAlign attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "labelAlign")]
        [DefaultValue(TextboxLabelAlign.Invalid)]
		public virtual TextboxLabelAlign LabelAlign
		{
			get { return _labelAlign; }
			set { SetPropertyValue<TextboxLabelAlign>(ref _labelAlign, value); }
		}
			
		/// <summary>
		/// Represents the text attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "text")]
		public virtual string Text
		{
			get { return _strText; }
			set { SetPropertyValue<string>(ref _strText, value); }
		}

		/// <summary>
		/// Represents the style attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "style")]
        [DefaultValue(TextboxStyles.Invalid)]
		public virtual TextboxStyles Style
		{
			get { return _style; }
			set { SetPropertyValue<TextboxStyles>(ref _style, value); }
		}

		/// <summary>
		/// Represents the format attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "format")]
		public virtual string Format
		{
			get { return _strFormat; }
			set { SetPropertyValue<string>(ref _strFormat, value); }
		}

		/// <summary>
		/// Represents the minLength attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "minLength")]
        [DefaultValue(-1)]
        public virtual long MinLength
		{
			get { return _minLength; }
			// Values are stored as given. Nothing here checks MinLength against MaxLength or
			// MinRange against MaxRange, and negative values other than -1 are accepted.
			set { SetPropertyValue<long>(ref _minLength, value); }
		}

		/// <summary>
		/// Represents the maxLength attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "maxLength")]
        [DefaultValue(-1)]
        public virtual long MaxLength
		{
			get { return _maxLength; }
			set { SetPropertyValue<long>(ref _maxLength, value); }
		}

		/// <summary>
		/// Represents the minRange attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "minRange")]
        [DefaultValue(-1)]
        public virtual long MinRange
		{
			get { return _minRange; }
			set { SetPropertyValue<long>(ref _minRange, value); }
		}

		/// <summary>
		/// Represents the maxRange attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "maxRange")]
        [DefaultValue(-1)]
        public virtual long MaxRange
		{
			get { return _maxRange; }
			set { SetPropertyValue<long>(ref _maxRange, value); }
		}

		/// <summary>
		/// Represents the spinInterval attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "spinInterval")]
        [DefaultValue(-1)]
        public virtual int SpinInterval
		{
			get { return _spinInterval; }
			// Unlike the long limits, this value is an int.
			set { SetPropertyValue<int>(ref _spinInterval, value); }
		}

		/// <summary>
		/// Represents the autoComplete attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "autoComplete")]
        [DefaultValue(BoolOptions.Invalid)]
		public virtual BoolOptions AutoComplete
		{
			get { return _autoComplete; }
			set { SetPropertyValue<BoolOptions>(ref _autoComplete, value); }
		}

		/// <summary>
		/// Represents the multiLine attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "multiLine")]
        [DefaultValue(BoolOptions.Invalid)]
		public virtual BoolOptions MultiLine
		{
			get { return _multiLine; }
			set { SetPropertyValue<BoolOptions>(ref _multiLine, value); }
		}

		/// <summary>
		/// Represents the required attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "required")]
        [DefaultValue(BoolOptions.Invalid)]
		public virtual BoolOptions Required
		{
			get { return _required; }
			set { SetPropertyValue<BoolOptions>(ref _required, value); }
		}

		/// <summary>
		/// Represents the clear attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "clear")]
        [DefaultValue(BoolOptions.Invalid)]
		public virtual BoolOptions Clear
		{
			get { return _clear; }
			set { SetPropertyValue<BoolOptions>(ref _clear, value); }
		}

		/// <summary>
		/// Represents the notifyAlways attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "notifyAlways")]
        [DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions NotifyAlways
		{
			get { return _notifyAlways; }
			// This setter writes the field directly instead of calling SetPropertyValue, so
			// whatever that base method does on assignment does not happen for NotifyAlways.
			set { _notifyAlways = value; }
		}

		/// <summary>
		/// Represents the ignoreLF attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "ignoreLF")]
        [DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions IgnoreLF
		{
			get { return _ignoreLF; }
			set { SetPropertyValue<BoolOptions>(ref _ignoreLF, value); }
		}

		/// <summary>
		/// Represents the showDropList attribute for the textbox node.
		/// </summary>
        [XmlAttribute(AttributeName = "showDropList")]
        [DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions ShowDropList
		{
			get { return _showDropList; }
			set { SetPropertyValue<BoolOptions>(ref _showDropList, value); }
		}

		/// <summary>
		/// Returns or sets the array of items for this textbox instance
		/// </summary>
        [XmlElement("item", typeof(Item))]
		public virtual Item[] Items
		{
			// Each read builds a new array from ItemsDictionary, and each assignment loads the
			// given array into it; this is how deserialized item elements are stored.
			get { return ItemsDictionary.ValuesToArray<Item>(); }
			set { ItemsDictionary.ArrayToDictionary(value); }
		}

		/// <summary>
		/// Represents the onSearch attribute for the textbox node
		/// </summary>
        [XmlAttribute(AttributeName = "onSearch")]
		public virtual string OnSearch
		{
			// The three handler names have no DefaultValue, so a null value leaves the attribute
			// out and any other string is written.
			get { return _onSearch; }
			set { SetPropertyValue<string>(ref _onSearch, value); }
		}
		
		/// <summary>
		/// Represents the onEnter attribute of the textbox node
		/// </summary>
        [XmlAttribute(AttributeName = "onEnter")]
		public virtual string OnEnter
		{
			get { return _onEnter; }
			set { SetPropertyValue<string>(ref _onEnter, value); }
		}

		/// <summary>
		/// Represents the onLeave attribute of the textbox node
		/// </summary>
        [XmlAttribute(AttributeName = "onLeave")]
		public virtual string OnLeave
		{
			get { return _onLeave; }
			set { SetPropertyValue<string>(ref _onLeave, value); }
		}
		#endregion
		
	}
}
