/*
 * Describes a toggle set serialized as a <toggleset> element. Its items live in the inherited
 * ItemsDictionary and are written as <item> elements of type ToggleSetItem. It adds label
 * alignment, expansion direction and a required flag.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace obleVex
{
	/// <summary>
	/// Represents a toggle set.
	/// </summary>
    [Serializable]
	[XmlRoot("toggleset")]
    [ComVisible(false)]
	public class ToggleSet : ListControlBase
	{
        #region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ToggleSet ()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
        /// <param name="id">The unique string representing this control.</param>
		public ToggleSet (string id)
			: base(id)
		{
		}

		#endregion

        #region Cloning
		/// <summary>
		/// Creates a new copy of this object.
		/// </summary>
		/// <returns>A new copy of this object.</returns>
		public override Object	Clone ( )
		{
			ToggleSet result = ( ToggleSet ) MemberwiseClone();

			// base.Clone is ListControlBase.Clone, which also gives the copy a cloned item
			// dictionary; ToggleSet's own fields are all enums, so it adds no copy step of its
			// own.
			result  = ( ToggleSet ) base.Clone ( );
			
			return result;
        }
		#endregion

		#region Public Properties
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
		/// The direction in which the toggle set should expand.
		/// </summary>
		[XmlAttribute(AttributeName="direction")]
		[DefaultValue(TogglesetDirection.Invalid)]
		public virtual TogglesetDirection Direction
		{
			get { return _direction; }
            set { this.SetPropertyValue<TogglesetDirection>(ref _direction, value); }
		}

        /// <summary>
        /// The array of toggle items available within this toggle set.
        /// </summary>
        [XmlElement(typeof(ToggleSetItem), ElementName = "item")]
        public virtual ToggleSetItem [] ItemsWithImages
        {
            // Each read asks the dictionary for its values as a ToggleSetItem array, and each
            // write hands an array to ArrayToDictionary, so XmlSerializer fills the dictionary
            // through this setter on load.
            get { return ItemsDictionary.ValuesToArray<ToggleSetItem>(); }
            set { ItemsDictionary.ArrayToDictionary(value); }
        }
        
        /// <summary>
        /// Indicates if the control is required or not.
        /// </summary>
        [XmlAttribute( AttributeName = "required")]
        [DefaultValue ( BoolOptions.Invalid )]
        public virtual BoolOptions Required
        {
            get { return _required; }
            set { this.SetPropertyValue<BoolOptions>(ref _required, value); }
        }

		#endregion

        #region Private Variables
		/// <summary>
		/// The Invalid defaults match the DefaultValue attributes, so unset values are left out of
		/// the XML.
		/// </summary>
		private ControlLabelAlign	_labelAlign = ControlLabelAlign.Invalid;
		private TogglesetDirection _direction = TogglesetDirection.Invalid;
        private BoolOptions _required = BoolOptions.Invalid;

		#endregion
	}
}
