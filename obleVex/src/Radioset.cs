/*
 * Describes a radioset control node of a form: label alignment, direction and required attributes,
 * plus item children. Each attribute setter goes through the base class SetPropertyValue. Items is
 * a view over the inherited ItemsDictionary rather than a field of its own.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace obleVex
{
	[ComVisible(false)]
    [Serializable]
	[XmlRoot("radioset")]
	public class Radioset : ListControlBase
	{
		#region Private Variables
		/// <summary>
		/// Each field starts at Invalid, which is also its property's DefaultValue, so
		/// XmlSerializer leaves the attribute out of the XML until a real value is assigned.
		/// </summary>
		private ControlLabelAlign _labelAlign = ControlLabelAlign.Invalid;
		private RadiosetDirection _direction = RadiosetDirection.Invalid;
		private BoolOptions _required = BoolOptions.Invalid;
		#endregion 

		#region Constructor
		public Radioset()
			: base()
		{
		}

		public Radioset(string id) : base(id){ }
		#endregion

		#region ICloneable member

		/// <summary>
		/// The result is the object returned by the base class Clone, cast to Radioset.
		/// </summary>
		public override object Clone()
		{
			Radioset radioCloneObject = (Radioset)this.MemberwiseClone();
			radioCloneObject = (Radioset)base.Clone();
			return radioCloneObject;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Represents the labelAlign attribute of radioset node.
		/// </summary>
		[XmlAttribute(AttributeName = "labelAlign")]
		[DefaultValue(ControlLabelAlign.Invalid)]
		public virtual ControlLabelAlign LabelAlign
		{
			get { return _labelAlign; }
			set { SetPropertyValue<ControlLabelAlign>(ref _labelAlign, value); }
		}

		/// <summary>
		/// Retrieves or sets the direction attribute of the radioset node.
		/// </summary>
		[XmlAttribute(AttributeName = "direction")]
		[DefaultValue(RadiosetDirection.Invalid)]
		public virtual RadiosetDirection Direction
		{
			get { return _direction; }
			set { SetPropertyValue<RadiosetDirection>(ref _direction, value); }
		}

		/// <summary>
		/// Represents the required attribute of radioset node.
		/// </summary>
        [XmlAttribute(AttributeName = "required")]
		[DefaultValue(BoolOptions.Invalid)]
		public virtual BoolOptions Required
		{
			get { return _required; }
			set { SetPropertyValue<BoolOptions>(ref _required, value); }
		}

		/// <summary>
		/// Returns or sets the array of items for this radioset instance
		/// </summary>
		[XmlElement("item", typeof(Item))]
		public virtual Item[] Items
		{
			// Each read builds a new array from ItemsDictionary. Each assignment loads the given
			// array into the dictionary, which is how deserialized item elements reach it.
			get { return ItemsDictionary.ValuesToArray<Item>(); }
			set { ItemsDictionary.ArrayToDictionary(value); }
		}
		#endregion
    }
}
