/*
 * Describes a device form panel that groups other controls, serialised as a panel element with its
 * settings as attributes and its children as typed child elements. The children are kept in an
 * FmlDictionary that is created with the panel. ControlsInsidePanel turns that dictionary into an
 * array for XmlSerializer and back, while ControlsDictionary exposes the dictionary object itself.
 * Clone gives the copy its own cloned dictionary, so the two panels do not share one child
 * collection.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace obleVex
{
    /// <summary>
    /// Panel Control
    /// </summary>
    [Serializable]
    [XmlRoot("panel")]
    [ComVisible(false)]
    public class Panel : Control
    {
        private string _strText;
        private ImageStyles _imageStyle = ImageStyles.Invalid;
        private BoolOptions _border = BoolOptions.Invalid;
        private BoolOptions _enabled = BoolOptions.Invalid;
        /// <summary>
        /// Created up front so that a new panel has an empty, non-null child collection before any
        /// XML is read.
        /// </summary>
        private FmlDictionary _controlsInsidePanel = new FmlDictionary();
        private ShowEllipsisOptions _showEllipsis = ShowEllipsisOptions.Invalid;
        #region Constructors
        public Panel()
        {

        }
        public Panel(string id)
            : base(id)
        {
        }
        #endregion
        #region ClonableBase Methods
        ///<summary> 
        /// Clones this instance of the Panel. 
        /// </summary> 
        public override object Clone()
        {
            Panel obj = (Panel)this.MemberwiseClone();
            // The next statement swaps in a clone of this panel's child dictionary, so adding or
            // removing children on the copy leaves this panel's dictionary unchanged.
            obj = (Panel)base.Clone();

            //Deep copy other type objects:
            obj._controlsInsidePanel = (FmlDictionary)this._controlsInsidePanel.Clone();

            return obj;
        }
        #endregion ClonableBase Methods

        #region Public Properties
        [XmlAttribute(AttributeName = "text")]
        public virtual string Text
        {
            get
            {
                return _strText;
            }

            set
            {
                SetPropertyValue(ref _strText, value);
            }
        }

        [XmlAttribute(AttributeName = "imageStyle"), DefaultValue(ImageStyles.Invalid)]
        public virtual ImageStyles ImageStyle
        {
            get
            {
                return _imageStyle;
            }
            set
            {
                SetPropertyValue(ref _imageStyle, value);
            }
        }

        [XmlAttribute(AttributeName = "border"), DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions Border
        {
            get
            {
                return _border;
            }

            set
            {
                SetPropertyValue(ref _border, value);
            }
        }

        [XmlAttribute(AttributeName = "enabled"), DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions Enabled
        {
            get
            {
                return _enabled;
            }

            set
            {
                SetPropertyValue(ref _enabled, value);
            }
        }

        /// <summary>
        ///  Resturns an array of all controls that were created by the Fmlhelper
        /// </summary>
        [XmlElement("listbox", typeof(ListBox))]
        [XmlElement("textbox", typeof(TextBox))]
        [XmlElement("button", typeof(Button))]
        [XmlElement("toggleset", typeof(ToggleSet))]
        [XmlElement("checkbox", typeof(CheckBox))]
        [XmlElement("combobox", typeof(ComboBox))]
        [XmlElement("keypad", typeof(Keypad))]
        [XmlElement("label", typeof(Label))]
        [XmlElement("line", typeof(Line))]
        [XmlElement("panel", typeof(Panel))]
        [XmlElement("picturebox", typeof(Picturebox))]
        [XmlElement("radioset", typeof(Radioset))]
        public virtual Control[] ControlsInsidePanel
        {
            // Each element name maps to one Control subclass, and the serializer picks the name
            // from each child's runtime type, so a child of a type not listed cannot be
            // serialised. Panels may nest because panel is among the names.
            get
            {
                return _controlsInsidePanel.ValuesToArray<Control>();
            }
            set
            {
               // Deserialised children are loaded into the existing dictionary through
               // ArrayToDictionary rather than replacing it.
               _controlsInsidePanel.ArrayToDictionary(value);
            }
        }

        /// <summary>
        /// Not serialised, since the same children are already written through ControlsInsidePanel.
        /// </summary>
        [XmlIgnore]
        public virtual FmlDictionary ControlsDictionary
        {
            get
            {
                return _controlsInsidePanel;
            }
            set
            {
                // Replaces the dictionary object; ControlsInsidePanel and Clone then work on the
                // new one.
                _controlsInsidePanel = value;
            }
        }
        /// <summary>
        ///  Allows an ellipsis (...) to appear next to a title if the form title exceeds the 60 character length.
        /// </summary>
        [XmlAttribute(AttributeName = "showEllipsis"), DefaultValue(ShowEllipsisOptions.Invalid)]
        public virtual ShowEllipsisOptions ShowEllipsis
        {
            get
            {
                return _showEllipsis;
            }
            set
            {
                SetPropertyValue(ref _showEllipsis, value);
            }
        }
        #endregion Public Properties
    }
}
