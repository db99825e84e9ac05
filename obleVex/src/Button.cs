/*
 * Describes a button element, serialized as "button". Its attributes are the properties inherited
 * from Control plus text, style, image, state and a click value. Each value starts in its field at
 * an unset sentinel (null for strings, Invalid for enums, -1 for TabIndex) that matches the
 * property's DefaultValue. Because of that match, XmlSerializer omits unset attributes and
 * FmlElementBase.Merge skips them, so only values that were actually set travel between profiles.
 * Every setter goes through SetPropertyValue, which marks the element changed when the value
 * differs.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace obleVex
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [XmlRoot("button")]
    public class Button : Control
    {
        #region Private Members

        /// <summary>
        /// Null string fields are left out of the XML, just like the enum and integer sentinels.
        /// </summary>
        private string _strText;
        private ControlTextAlign _textAlign = ControlTextAlign.Invalid;
        private ButtonStyles _style = ButtonStyles.Invalid;
        private BoolOptions _checked = BoolOptions.Invalid;
        private string _strImage;
        private ControlImageAlign _imageAlign = ControlImageAlign.Invalid;
        private ImageStyles _imageStyle = ImageStyles.Invalid;
        private BoolOptions _enabled = BoolOptions.Invalid;
        private string _strHelpText;
        /// <summary>
        /// -1 means no tab position was set.
        /// </summary>
        private int _tabIndex = DefaultValues.IntDefaultValue;
        private ShowEllipsisOptions _showEllipsis = ShowEllipsisOptions.Invalid;
        /// <summary>
        /// Holds the onClick attribute text as given in the profile; nothing in this class reads or
        /// interprets it.
        /// </summary>
        private string _onClick;
        #endregion

        /// <summary>
        /// Attribute onClick
        /// </summary>
        [XmlAttribute(AttributeName = "onClick")]
        public virtual string OnClick
        {
            get
            {
                return _onClick;
            }
            set
            {
                // Strings have no DefaultValue, so any differing non-null value wins in Merge.
                SetPropertyValue(ref _onClick, value);
            }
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
                SetPropertyValue(ref _strText, value);
            }
        }

        /// <summary>
        /// Attribute textAlign
        /// </summary>
        [XmlAttribute(AttributeName = "textAlign")]
        [System.ComponentModel.DefaultValue(ControlTextAlign.Invalid)]
        public virtual ControlTextAlign TextAlign
        {
            get
            {
                return (ControlTextAlign)_textAlign;
            }
            set
            {
                // Example: setting TextAlign from Invalid to another member sets IsChanged, while
                // assigning the same member again does not.
                SetPropertyValue(ref _textAlign, value);
            }
        }

        /// <summary>
        /// Attribute style
        /// </summary>
        [XmlAttribute(AttributeName = "style")]
        [System.ComponentModel.DefaultValue(ButtonStyles.Invalid)]
        public virtual ButtonStyles Style
        {
            get
            {
                return (ButtonStyles)_style;
            }
            set
            {
                SetPropertyValue(ref _style, value);
            }
        }

        /// <summary>
        /// Attribute checked
        /// </summary>
        [XmlAttribute(AttributeName = "checked")]
        [System.ComponentModel.DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions Checked
        {
            get
            {
                return (BoolOptions)_checked;
            }
            set
            {
                // Checked is a BoolOptions, so Extensions.ToBoolean treats Invalid as false when
                // code reads it as a flag.
                SetPropertyValue(ref _checked, value);
            }
        }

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
                SetPropertyValue(ref _strImage, value);
            }
        }

        /// <summary>
        /// Attribute imageAlign
        /// </summary>
        [XmlAttribute(AttributeName = "imageAlign")]
        [System.ComponentModel.DefaultValue(ControlImageAlign.Invalid)]
        public virtual ControlImageAlign ImageAlign
        {
            get
            {
                return (ControlImageAlign)_imageAlign;
            }
            set
            {
                SetPropertyValue(ref _imageAlign, value);
            }
        }

        /// <summary>
        /// Attribute imageStyle
        /// </summary>
        [XmlAttribute(AttributeName = "imageStyle")]
        [System.ComponentModel.DefaultValue(ImageStyles.Invalid)]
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
        /// Attribute enabled
        /// </summary>
        [XmlAttribute(AttributeName = "enabled")]
        [System.ComponentModel.DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions Enabled
        {
            get
            {
                return (BoolOptions)_enabled;
            }
            set
            {
                // Invalid here means enabled was never given, and the attribute is then omitted
                // from the XML.
                SetPropertyValue(ref _enabled, value);
            }
        }

        /// <summary>
        /// Attribute helpText
        /// </summary>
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

        /// <summary>
        /// Attribute tabIndex
        /// </summary>
        [XmlAttribute(AttributeName = "tabIndex")]
        [System.ComponentModel.DefaultValue(DefaultValues.IntDefaultValue)]
        public virtual int TabIndex
        {
            get
            {
                return _tabIndex; 
            }
            set
            {
                // Assigning -1 returns the property to "unset" for both serialization and merging.
                SetPropertyValue(ref _tabIndex, value); 
            }
        }

        /// <summary>
        /// Attribute showEllipsis
        /// </summary>
        [XmlAttribute(AttributeName = "showEllipsis")]
        [System.ComponentModel.DefaultValue(ShowEllipsisOptions.Invalid)]
        public virtual ShowEllipsisOptions ShowEllipsis
        {
            get
            {
                return (ShowEllipsisOptions)_showEllipsis;
            }
            set
            {
                SetPropertyValue(ref _showEllipsis, value);
            }
        }

        /// <summary>
        /// Returns a copy of this object
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // base.Clone returns a shallow MemberwiseClone of the runtime Button, so every field
            // declared here is copied as well.
            Button btn = (Button) MemberwiseClone();
            btn = (Button)base.Clone();
            return btn;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public Button():base()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        public Button(string id)
            : base(id)        
        { }

    }
}
