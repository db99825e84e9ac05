/*
 * Describes the navigation bar of a device form for XML serialisation: Navbutton holds one
 * button's settings as attributes, and Navigation is an FmlDictionary of such buttons written as
 * navbutton child elements. Enum settings start at Invalid, the value their DefaultValue
 * attributes name, so XmlSerializer omits them until they are set, and the setters go through the
 * inherited SetPropertyValue. The buttons live in the dictionary itself. The Navbutton array
 * property only converts to and from the dictionary when the serializer runs, and the indexer
 * reads a button by a NavButtonIds value.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace obleVex
{
    /// <summary>
    /// Navbutton Control
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("navbutton")]
    public class Navbutton : FmlElementBase
    {
        private string _strText;
        private BoolOptions _enabled = BoolOptions.Invalid;
        private BoolOptions _visible = BoolOptions.Invalid;
        private ImageStyles _imageStyle = ImageStyles.Invalid;
        private string _strHelpText;
        private string _strTag;
        private ShowEllipsisOptions _showEllipsis = ShowEllipsisOptions.Invalid;
        /// <summary>
        /// onClick holds a string that is copied into the XML as it is; nothing in this class
        /// interprets it.
        /// </summary>
        private string _onClick;

        #region Constructors
        public Navbutton()
        {

        }

        public Navbutton(string id)
            : base(id)
        {
        }
        #endregion

        #region ClonableBase Methods
        ///<summary> 
        /// Clones this instance of the navbutton. 
        /// </summary> 
        public override object Clone()
        {
            Navbutton obj = (Navbutton)this.MemberwiseClone();
            obj = (Navbutton)base.Clone();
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
                // Text and the other string settings have no DefaultValue, so they are omitted
                // only while null.
                SetPropertyValue(ref _strText, value);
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

        [XmlAttribute(AttributeName = "visible"), DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                SetPropertyValue(ref _visible, value);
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
        
        [XmlAttribute(AttributeName = "helpText")]
        public virtual string HelpText
        {
            get
            {
                return _strHelpText;
            }

            set
            {
                SetPropertyValue(ref _strHelpText, value);
            }
        }

        [XmlAttribute(AttributeName = "tag")]
        public virtual string Tag
        {
            get
            {
                return _strTag;
            }

            set
            {
                SetPropertyValue(ref _strTag, value);
            }
        }

        [XmlAttribute(AttributeName = "onClick")]
        public virtual string OnClick
        {
            get
            {
                return _onClick;
            }

            set
            {
                SetPropertyValue(ref _onClick, value);
            }
        }

        #endregion Public Properties
    }

    /// <summary>
    /// Navigation Control
    /// </summary>
    [Serializable]
    [XmlRoot("navigation")]
    [ComVisible(false)]
    public class Navigation : FmlDictionary
    {
        #region Constructors
        public Navigation()
        {

        }
        #endregion
        #region Public Properties
        /// <summary>
        /// The property shares its name with the Navbutton type, and each array entry becomes a
        /// navbutton element directly under navigation.
        /// </summary>
        [XmlElement("navbutton", typeof(Navbutton))]
        public virtual Navbutton[] Navbutton
        {
            get
            {
                // Builds the array from the dictionary's current values when it is read.
                return ValuesToArray<Navbutton>();
            }
            set
            {
                // Deserialised buttons are stored in the dictionary itself, so the indexer and
                // other dictionary lookups see them.
                ArrayToDictionary(value);
            }
        }

        /// <summary>
        /// Marked XmlIgnore, so lookups by id add nothing to the XML.
        /// </summary>
        [XmlIgnore]
        public virtual Navbutton this[NavButtonIds name]
        {
            get
            {
                // The key is the enum member's name in lower case, read through the dictionary's
                // string indexer. The result is cast, so a stored value that is not a Navbutton
                // throws InvalidCastException.
                return (Navbutton)this[name.ToString().ToLowerInvariant()];

            }

            set
            {
                this[name.ToString().ToLowerInvariant()] = value;
            }
        }
        #endregion Public Properties
    }

}
