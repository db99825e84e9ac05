/*
 * Abstract base for positioned form controls, adding x, y, width, height, visibility and a tag to
 * the id that FmlElementBase handles. The integer fields start at -1 and visibility at Invalid,
 * each equal to its DefaultValue. As a result, XmlSerializer leaves unset attributes out and Merge
 * ignores them. Setters route through SetPropertyValue to flag changes.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace obleVex
{
    /// <summary>
    /// Base control class that other controls will descend from
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Control : FmlElementBase
    {
        
        #region Private Members
        /// <summary>
        /// -1 stands for "unset", so a real coordinate or size of -1 cannot be told apart from no
        /// value.
        /// </summary>
        private int _x = DefaultValues.IntDefaultValue;
        private int _y = DefaultValues.IntDefaultValue;
        private int _width = DefaultValues.IntDefaultValue;
        private int _height = DefaultValues.IntDefaultValue;
        private string _strTag;
        /// <summary>
        /// Invalid is the unset state, and ToBoolean reads it as false.
        /// </summary>
        private BoolOptions _visible = BoolOptions.Invalid;

        #endregion

        /// <summary>
        /// Attribute x location
        /// </summary>
        [XmlAttribute(AttributeName = "x")]
        [DefaultValue(DefaultValues.IntDefaultValue)]
        public virtual int X
        {
            get
            {
                return _x;
            }
            set
            {
                // Example: X from -1 to 40 marks the element changed, while setting 40 again does
                // not.
                SetPropertyValue(ref _x, value);
            }
        }

        /// <summary>
        /// Attribute y location
        /// </summary>
        [XmlAttribute(AttributeName = "y")]
        [DefaultValue(DefaultValues.IntDefaultValue)]
        public virtual int Y
        {
            get
            {
                return _y;
            }
            set
            {
                SetPropertyValue(ref _y, value);
            }
        }

        /// <summary>
        /// Attribute width 
        /// </summary>
        [XmlAttribute(AttributeName = "width")]
        [DefaultValue(DefaultValues.IntDefaultValue)]
        public virtual int Width
        {
            get
            {
                return _width;
            }
            set
            {
                SetPropertyValue(ref _width, value);
            }
        }

        /// <summary>
        /// Attribute height
        /// </summary>
        [XmlAttribute(AttributeName = "height")]
        [DefaultValue(DefaultValues.IntDefaultValue)]
        public virtual int Height
        {
            get
            {
                return _height;
            }
            set
            {
                SetPropertyValue(ref _height, value);
            }
        }

        /// <summary>
        /// Attribute Visible
        /// </summary>
        [XmlAttribute(AttributeName = "visible")]
        [DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions Visible
        {
            get
            {
                return (BoolOptions)_visible;
            }
            set
            {
                SetPropertyValue(ref _visible, value);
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
                // Tag has no DefaultValue, so Merge copies any non-null tag that differs.
                SetPropertyValue(ref _strTag, value);
            }
        }


        /// <summary>
        /// Returns a copy of this object
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // base.Clone makes a shallow copy of the runtime type, so subclass fields come along
            // too.
            Control control = (Control)this.MemberwiseClone();
            control = (Control)base.Clone();
            return control;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public Control()
            : base()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        public Control(string id)
            : base(id)
        { }

    }

}
