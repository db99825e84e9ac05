/*
 * Describes a device form list box as an XML-serialisable element named listbox, whose settings
 * become attributes and whose entries become item child elements. Each enum setting starts at
 * Invalid and carries a matching DefaultValue, so XmlSerializer leaves it out of the XML until it
 * is given another value; string settings left null are likewise left out. Most setters go through
 * SetPropertyValue inherited from the base class. The entries are kept in the base class's
 * ItemsDictionary and are only turned into an array when the serializer reads or writes them.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace obleVex
{
    /// <summary>
    /// Listbox Control
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("listbox")]
    public class ListBox : ListControlBase
    {
        private string _strImage;
        /// <summary>
        /// Invalid is the unset state for every enum option below, and it is the value the
        /// DefaultValue attributes name, so an option still at Invalid writes no attribute.
        /// </summary>
        private ControlLabelAlign _labelAlign = ControlLabelAlign.Invalid;
        private ImageStyles _imageStyle = ImageStyles.Invalid;
        private BoolOptions _required = BoolOptions.Invalid;
        private BoolOptions _multiSelect = BoolOptions.Invalid;
        private string _selectedIndices;
        private BoolOptions _selectAll = BoolOptions.Invalid;
        private BoolOptions _selectNone = BoolOptions.Invalid;
        private BoolOptions _clear = BoolOptions.Invalid;
        private string _onEnter;
        private string _onLeave; 

        #region Constructors
        public ListBox()
        {
            
        }

        public ListBox(string id) : base(id)
        {
        }
        #endregion

        #region ClonableBase Methods
        ///<summary> 
        /// Clones this instance of the listbox. 
        /// </summary> 
        public override object Clone()
        {
            ListBox obj = (ListBox)this.MemberwiseClone();
            obj = (ListBox)base.Clone();
            return obj;
        }
        #endregion ClonableBase Methods

        #region Public Properties
        [XmlAttribute(AttributeName = "labelAlign"), DefaultValue(ControlLabelAlign.Invalid)]
        public virtual ControlLabelAlign LabelAlign
        {
            get
            {
                return _labelAlign;
            }

            set
            {
                SetPropertyValue(ref _labelAlign, value);
            }
        }

        [XmlAttribute(AttributeName = "image")]
        public virtual string Image
        {
            get
            {
                return _strImage;
            }

            set
            {
                _strImage = value;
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

        [XmlAttribute(AttributeName = "required"), DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions Required
        {
            get
            {
                return _required;
            }

            set
            {
                SetPropertyValue(ref _required, value);
            }
        }

        [XmlAttribute(AttributeName = "multiSelect"), DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions MultiSelect
        {
            get
            {
                return _multiSelect;
            }

            set
            {
                SetPropertyValue(ref _multiSelect, value);
            }
        }

        /// <summary>
        ///  Pipe-delimited string of selected index values
        /// </summary>
        [XmlAttribute(AttributeName = "selectedIndices")]
        public virtual string SelectedIndices
        {
            get
            {
                return _selectedIndices;
            }

            set
            {
                // Unlike the enum options this string has no DefaultValue, so it is written
                // whenever it is not null, including when it is an empty string.
                SetPropertyValue(ref _selectedIndices, value);
            }
        }

        [XmlAttribute(AttributeName = "selectAll"), DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions SelectAll
        {
            get
            {
                return _selectAll;
            }

            set
            {
                SetPropertyValue(ref _selectAll, value);
            }
        }
        [XmlAttribute(AttributeName = "selectNone"), DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions SelectNone
        {
            get
            {
                return _selectNone;
            }

            set
            {
                SetPropertyValue(ref _selectNone, value);
            }
        }

        [XmlAttribute(AttributeName = "clear"), DefaultValue(BoolOptions.Invalid)]
        public virtual BoolOptions Clear
        {
            get
            {
                return _clear;
            }

            set
            {
                SetPropertyValue(ref _clear, value);
            }
        }


        /// <summary>
        /// Each ListBoxItem is written as its own item element directly under listbox, with no
        /// wrapping element, and reading the XML hands the whole array to the setter.
        /// </summary>
        [XmlElement("item", typeof(ListBoxItem))]
        public virtual ListBoxItem[] ItemsWithImages
        {
            get
            {
                // Builds the array from the values held in ItemsDictionary at the time of the
                // call; between calls the dictionary, not an array, holds the entries.
                ListBoxItem[] temp = this.ItemsDictionary.ValuesToArray<ListBoxItem>();
                return temp;
            }
            set
            {
                // Loads the deserialised items into ItemsDictionary through ArrayToDictionary
                // instead of storing the array, so the getter and any other code using
                // ItemsDictionary see the same entries.
                ItemsDictionary.ArrayToDictionary(value);
            }
        }

        /// <summary>
        /// onEnter and onLeave hold strings that are carried into the XML unchanged; this class
        /// neither reads nor runs them.
        /// </summary>
        [XmlAttribute(AttributeName = "onEnter")]
        public virtual string OnEnter
        {
            get
            {
                return _onEnter;
            }

            set
            {
                SetPropertyValue(ref _onEnter, value);
            }
        }

        [XmlAttribute(AttributeName = "onLeave")]
        public virtual string OnLeave
        {
            get
            {
                return _onLeave;
            }

            set
            {
                SetPropertyValue(ref _onLeave, value);
            }
        }


        #endregion Public Properties
    }
}
