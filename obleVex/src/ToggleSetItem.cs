/*
 * Describes one toggle-set entry as an ImageItem that also carries text and image alignment, for
 * XmlSerializer to write as an "item" element. Each constructor hands id, tag, image or image
 * style to the matching ImageItem constructor and then, where it takes alignments, assigns them
 * through the properties so they pass through SetPropertyValue like any later change. Both
 * alignments start at Invalid, and because DefaultValue is also Invalid, XmlSerializer leaves the
 * textAlign and imageAlign attributes out unless one was set to a real position.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace obleVex
{
    /// <summary>
    /// XmlRoot names the element only when an item is serialized as the top-level object; inside a
    /// containing type, that type's member attributes decide the element name.
    /// </summary>
    [ComVisible(false)]
    [XmlRoot("item")]
    [System.Serializable]
    public class ToggleSetItem : ImageItem
    {
        #region ctor's

        /// <summary>
        /// parameterless ctor
        /// </summary>
        public ToggleSetItem()
            : base()
        {
        }

        /// <summary>
        /// ctor with id
        /// </summary>
        /// <param name="id">id of item</param>
        public ToggleSetItem(string id)
            : base(id)
        {
        }

        /// <summary>
        /// ctor that takes id and TextAlign
        /// </summary>
        /// <param name="id">the item's Id</param>
        /// <param name="textAlign">the text alignment of the item's text</param>
        public ToggleSetItem(string id, ControlTextAlign textAlign)
            : base(id)
        {
            // Set after the base constructor returns, through the property rather than the field,
            // so SetPropertyValue sees the change; ImageAlign stays Invalid.
            TextAlign = textAlign;
        }

        /// <summary>
        /// ctor with id and tag
        /// </summary>
        /// <param name="id">id of item</param>
        /// <param name="tag">tag of item</param>
        public ToggleSetItem(string id, string tag)
            : base(id, tag)
        {
        }

        /// <summary>
        /// ctor that takes id, tag and TextAlign
        /// </summary>
        /// <param name="id">the item's Id</param>
        /// <param name="tag">the item's tag</param>
        /// <param name="textAlign">the text alignment of the item's text</param>
        public ToggleSetItem(string id, string tag, ControlTextAlign textAlign)
            : base(id, tag)
        {
            TextAlign = textAlign;
        }

        /// <summary>
        /// ctor with id, tag, and image
        /// </summary>
        /// <param name="id">id of item</param>
        /// <param name="tag">tag of item</param>
        /// <param name="image">image of item</param>
        public ToggleSetItem(string id, string tag, string image)
            : base(id, tag, image)
        {
        }

        /// <summary>
        /// ctor with id, tag, image, and imageAlign
        /// </summary>
        /// <param name="id">id of item</param>
        /// <param name="tag">tag of item</param>
        /// <param name="image">image of item</param>
        /// <param name="imageAlign">image alignment</param>
        public ToggleSetItem(string id, string tag, string image, ControlImageAlign imageAlign)
            : base(id, tag, image)
        {
            // Constructors without a textAlign parameter leave TextAlign at Invalid, so that
            // attribute is omitted when the item is serialized.
            ImageAlign = imageAlign;
        }

        /// <summary>
        /// ctor with id and imagestyle
        /// </summary>
        /// <param name="id">the item's Id</param>
        /// <param name="imageStyle">the style of image to use</param>
        public ToggleSetItem(string id, ImageStyles imageStyle)
            : base(id, imageStyle)
        {
        }

        /// <summary>
        /// ctor with id and tag and imagestyle
        /// </summary>
        /// <param name="id">the item's Id</param>
        /// <param name="tag">the item's tag</param>
        /// <param name="imageStyle">the style of image to use</param>
        public ToggleSetItem(string id, string tag, ImageStyles imageStyle)
            : base(id, tag, imageStyle)
        {
        }

        /// <summary>
        /// ctor with id and tag and imagestyle and image align type
        /// </summary>
        /// <param name="id">the item's Id</param>
        /// <param name="tag">the item's tag</param>
        /// <param name="imageStyle">the style of image to use</param>
        /// <param name="imageAlign">the image alignment</param>
        public ToggleSetItem(string id, string tag, ImageStyles imageStyle, ControlImageAlign imageAlign)
            : base(id, tag, imageStyle)
        {
            ImageAlign = imageAlign;
        }

        /// <summary>
        /// ctor that takes id, tag, imagestyle, imagealign, and textalign
        /// </summary>
        /// <param name="id">the item's Id</param>
        /// <param name="tag">the item's tag</param>
        /// <param name="imageStyle">the style of image to use</param>
        /// <param name="imageAlign">the image alignment</param>
        /// <param name="textAlign">the text alighnment</param>
        public ToggleSetItem(string id, string tag, ImageStyles imageStyle, ControlImageAlign imageAlign, ControlTextAlign textAlign)
            : base(id, tag, imageStyle)
        {
            ImageAlign = imageAlign;
            TextAlign = textAlign;
        }

        #endregion

        #region properties

        /// <summary>
        /// gets or sets the text alignment of the item
        /// </summary>
        [XmlAttribute(AttributeName = FmlXmlTags.TextAlignAttrib)]
        [DefaultValue(ControlTextAlign.Invalid)]
        public virtual ControlTextAlign TextAlign
        {
            get { return this._textAlign; }
            // The backing field is passed by ref so the inherited SetPropertyValue helper can
            // store the value into it; assigning _textAlign directly would bypass whatever that
            // helper does.
            set { SetPropertyValue(ref this._textAlign, value); }
        }

        /// <summary>
        /// gets or sets the image alignment of the item
        /// </summary>
        [XmlAttribute(AttributeName = FmlXmlTags.ImageAlignAttrib)]
        [DefaultValue(ControlImageAlign.Invalid)]
        public virtual ControlImageAlign ImageAlign
        {
            get { return this._imageAlign; }
            // Serialized through the imageAlign attribute by member name, for example
            // "MiddleCenter"; Invalid is not written because it equals the DefaultValue.
            set { SetPropertyValue(ref this._imageAlign, value); }
        }       
        #endregion

        #region private fields

        /// <summary>
        /// These initial values must stay equal to the DefaultValue attributes above: if they
        /// differed, an item whose alignment was never set would be written with an explicit
        /// attribute.
        /// </summary>
        private ControlTextAlign _textAlign = ControlTextAlign.Invalid;
        private ControlImageAlign _imageAlign = ControlImageAlign.Invalid;

        #endregion
	}
}
