/*
 * A list item serialized as "item" with text and tag attributes. Id and Text read and write the
 * same field, so an item's id is its text. Id is XmlIgnore and IdSpecified is false, so only the
 * text attribute carries that value in XML. The id checks in Merge and GetChanges therefore
 * compare item text.
 */
using System;
using System.Xml.Serialization;

namespace obleVex
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot("item")]
    public class Item : FmlElementBase
    {
        #region Private Members
        private string _strText;
        private string _strTag;
        #endregion

        /// <summary>
        /// Attribute text
        /// </summary>
        [XmlIgnore]
        public override string Id
        {
            get
            {
                return _strText;
            }
            set
            {
                // This is the only path to the shared field that goes through SetPropertyValue and
                // can set IsChanged.
                SetPropertyValue(ref _strText, value);
            }
        }

        /// <summary>
        /// IdSpecified is false
        /// </summary>
        [XmlIgnore]
        public override bool IdSpecified
        {
            get
            {
                // Overrides the base value of true, so XmlSerializer never writes an id for items.
                return false;
            }
            set
            { }
        }

        /// <summary>
        /// Attribute text
        /// </summary>
        [XmlAttribute(AttributeName = "text")]
        public virtual string Text
        {
            get
            {
                return _strText;
            }
            set
            {
                // Writes the same field that Id returns, without SetPropertyValue, so assigning
                // Text changes the id and leaves IsChanged alone.
                _strText = value;
            }
        }

        /// <summary>
        /// Attribute tag
        /// </summary>
        [XmlAttribute(AttributeName = "tag")]
        public virtual string Tag
        {
            get
            {
                return _strTag;
            }
            set
            {
                _strTag = value;
            }
        }

        /// <summary>
        /// Returns a copy of this object
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            Item gridItem = (Item)MemberwiseClone();
            // The base copy is shallow and of the runtime type, so the text and tag are copied
            // with it.
            gridItem = (Item)base.Clone();
            return gridItem;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public Item()
            : base()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        public Item(string id)
            : base(id)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tag"></param>
        public Item(string id, string tag)
            : base(id)
        {
            // The id passed in becomes the item's text.
            Tag = tag;
        }
    }
}
