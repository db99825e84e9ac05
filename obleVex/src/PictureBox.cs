/*
 * Describes a device form picture box as an XML-serialisable picturebox element with three
 * attributes: an image string, an image style and an image style size. Both enum settings start at
 * Invalid, the value named by their DefaultValue attributes, so XmlSerializer writes them only
 * once they are set; a null image string is also omitted. Setters go through the inherited
 * SetPropertyValue.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace obleVex
{
    /// <summary>
    /// Picturebox Control
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("picturebox")]
    public class Picturebox : Control
    {
        private string _strImage;
        private ImageStyles _imageStyle = ImageStyles.Invalid;
        /// <summary>
        /// Size is a separate setting from style, so either one can be left at Invalid on its own.
        /// </summary>
        private ImageStyleSizes _imageStyleSize = ImageStyleSizes.Invalid;

        #region Constructors
        public Picturebox()
        {
            
        }

        public Picturebox(string id) : base(id)
        {
        }
        #endregion

        #region ClonableBase Methods
        ///<summary> 
        /// Clones this instance of the Picturebox. 
        /// </summary> 
        public override object Clone()
        {
            Picturebox obj = (Picturebox)this.MemberwiseClone();
            obj = (Picturebox)base.Clone();
            return obj;
        }
        #endregion ClonableBase Methods

        #region Public Properties
        [XmlAttribute(AttributeName = "image")]
        public virtual string Image
        {
            get
            {
                return _strImage;
            }
            set
            {
                // The image string is stored as given; this class does not check that it names an
                // existing file.
                SetPropertyValue(ref _strImage, value);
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

        [XmlAttribute(AttributeName = "imageStyleSize"), DefaultValue(ImageStyleSizes.Invalid)]
        public virtual ImageStyleSizes ImageStyleSize
        {
            get
            {
                return _imageStyleSize;
            }
            set
            {
                SetPropertyValue(ref _imageStyleSize, value);
            }
        }
        #endregion Public Properties
    }
}
