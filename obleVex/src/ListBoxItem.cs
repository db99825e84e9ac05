/*
 * Describes one list item serialized as an <item> element: every constructor hands its id, tag,
 * image or image style to ImageItem, and the only state added here is a checked flag written as
 * the "checked" attribute.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.ComponentModel;

namespace obleVex
{
    /// <summary>
    /// Represents a list box item.
    /// </summary>
	[Serializable, XmlRoot( "item" )]
    [ComVisible(false)]
	public class ListBoxItem : ImageItem
	{
		#region Constructor
		/// <summary>
		/// A parameterless constructor lets XmlSerializer create the item before it reads the
		/// attributes; Checked starts as Invalid.
		/// </summary>
		public ListBoxItem ( )
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="id">The unique string representing this option.</param>
		public ListBoxItem ( string id ) : base ( id )
		{
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="id">The unique string representing this option.</param>
		/// <param name="tag">The unique string representing this option.</param>
		public ListBoxItem ( string id, string tag ) : base ( id, tag ) 
		{}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="id">The unique string representing this option.</param>
		/// <param name="tag">The unique string representing this option.</param>
		/// <param name="image">The image to display for this item.</param>
		public ListBoxItem ( string id, string tag, string image ) : base ( id, tag, image ) 
		{}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="id">The unique string representing this option.</param>
		/// <param name="imageStyle">How the image of this item is displayed.</param>
		public ListBoxItem ( string id, ImageStyles imageStyle ) : base ( id, imageStyle ) 
		{}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="id">The unique string representing this option.</param>
		/// <param name="tag">The unique string representing this option.</param>
		/// <param name="imageStyle">How the image of this item is displayed.</param>
		public ListBoxItem ( string id, string tag, ImageStyles imageStyle ) : base ( id, tag, imageStyle ) 
		{}
		#endregion

		#region Public Properties

		/// <summary>
		/// Displays the item checked or not.
		/// </summary>
		[ DefaultValue ( BoolOptions.Invalid )]
		[ XmlAttribute ( AttributeName="checked" )]
		public virtual BoolOptions Checked
		{
			get { return m_Checked; }
			// Stores the value through SetPropertyValue, passing the field by reference so the
			// helper can assign it.
			set { this.SetPropertyValue<BoolOptions>(ref m_Checked, value); }
		}
		#endregion

		#region Private
		/// <summary>
		/// Starts at Invalid to match the DefaultValue attribute, so XmlSerializer leaves the
		/// checked attribute out until another value is set; keep the two in step.
		/// </summary>
		private BoolOptions m_Checked = BoolOptions.Invalid;
		#endregion
	}
}
