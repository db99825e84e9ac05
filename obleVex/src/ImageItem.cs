/*
 * A list item, serialized as "item", that adds an image reference and an image style to Item's
 * text and tag. Constructors chain to Item for the id and tag, then set the image or style.
 * ImageStyle starts at Invalid, its DefaultValue, so an unset style is omitted from the XML and
 * skipped by Merge.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace obleVex
{
    [Serializable]
    [XmlRoot("item")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ImageItem : Item
    {
        #region Private Members
        private string _strImage;
        private ImageStyles _imageStyle = ImageStyles.Invalid;
        #endregion

        /// <summary>
        /// Attribute image
        /// </summary>
        [XmlAttribute(AttributeName = "image")]
        public virtual string Image
        {
            get
            {
                return _strImage;
            }
            set
            {
                // Assigned directly rather than through SetPropertyValue, so changing the image
                // does not set IsChanged, unlike ImageStyle.
                _strImage = value;
            }
        }

        /// <summary>
        /// Attribute imageStyle
        /// </summary>
        [XmlAttribute(AttributeName = "imageStyle")]
        [DefaultValue(ImageStyles.Invalid)]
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

        /// <summary>
        /// Default constructor
        /// </summary>
        public ImageItem()
            : base()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        public ImageItem(string id)
            : base(id)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tag"></param>
        public ImageItem(string id, string tag)
            : base(id, tag)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tag"></param>
        /// <param name="image"></param>
        public ImageItem(string id, string tag, string image) :
            base(id, tag)
        {
            // Image and ImageStyle are independent, so this overload leaves ImageStyle at Invalid.
            Image = image;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="imageStyle"></param>
        public ImageItem(string id, ImageStyles imageStyle) : base(id)
        {
            // The id becomes the item's text, because Item stores Id and Text in one field.
            ImageStyle = imageStyle;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tag"></param>
        /// <param name="imageStyle"></param>
        public ImageItem(string id, string tag, ImageStyles imageStyle) : base(id, tag)
        {
            ImageStyle = imageStyle;
        }
    }
}
