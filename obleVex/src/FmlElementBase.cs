/*
 * Base for serializable form elements, providing an Id, a change flag, shallow cloning and
 * reflection-driven profile merging. Property setters route through SetPropertyValue, which sets
 * IsChanged whenever a value actually changes. Merge copies set values from another element with
 * the same Id into this one, skipping nulls and values equal to a property's DefaultValue, and
 * merges nested FmlDictionary values. GetChanges works the other way: it builds a fresh element of
 * the same type holding only properties that differ from a baseline. Its untouched fields stay at
 * their unset defaults, so Merge skips them when it is merged elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Xml.Serialization;

namespace obleVex
{
    /// <summary>
    /// Base class that all elements (and attributes) used in SDK will descend from
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class FmlElementBase : ICloneable
    {
        #region Private Members
        private string _strId;

        /// <summary>
        /// This variable is used to determine if property of element has been changed.
        /// </summary>
        private bool _changed;
        #endregion

        /// <summary>
        /// Id of this element
        /// </summary>
        [XmlAttribute(AttributeName = "id")]
        public virtual string Id
        {
            get
            {
                return _strId;
            }
            set
            {
                SetPropertyValue(ref _strId, value);
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public FmlElementBase()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        public FmlElementBase(string id)
        {
            Id = id;
        }
        /// <summary>
        /// Returns a copy of this object
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // MemberwiseClone copies the runtime type's fields shallowly, so reference-typed
            // members such as dictionaries are shared between the copy and the original.
            FmlElementBase clonedElement = (FmlElementBase)this.MemberwiseClone();
            return clonedElement;
        }

        /// <summary>
        /// Updates an element's properties from the meregfromelement passed in.
        /// I.e. element's props are overwritten with attributes from this one
        /// </summary>
        /// <param name="mergeFromElement"></param>
        /// <returns></returns>
        public virtual bool Merge(FmlElementBase mergeFromElement)
        {
            // Element should not be null and id should be same for both elements.
            if (mergeFromElement == null || mergeFromElement.Id != Id)
            {
                return false;
            }
            object oValue;
            object oCurrentValue;
            // Properties are listed from the source's type but are also read from this, so this
            // should be of the source's type or a subtype. Only public properties are listed, so
            // the protected IsChanged is never copied.
            PropertyInfo[] infoList = mergeFromElement.GetType().GetProperties();
            foreach (PropertyInfo info in infoList)
            {
                oValue = info.GetValue(mergeFromElement, null);
                oCurrentValue = info.GetValue(this, null);
                // A null source value, such as an unset string attribute, never overwrites the
                // target.
                if (oValue != null)
                {
                    // Strings and Value types
                    if (oValue.GetType().IsValueType || (oValue.GetType() == typeof(string)))
                    {
                        if (!oValue.Equals(oCurrentValue))
                        {
                            // A value equal to the property's DefaultValue means "unset" in the
                            // source and leaves the target alone. Example: source X -1 with target
                            // X 10 keeps 10, while source X 20 sets 20. Properties without the
                            // attribute, such as plain strings, are copied whenever they differ.
                            DefaultValueAttribute attr = (DefaultValueAttribute)Attribute.GetCustomAttribute(info, typeof(DefaultValueAttribute), false);
                            if (attr == null || !oValue.Equals(attr.Value))
                            {
                                info.SetValue(this, oValue, null);
                            }
                        }
                    }
                    // Nested dictionaries are combined in place rather than replaced, except in
                    // the TextBox case below.
                    if (oCurrentValue is FmlDictionary && oValue is FmlDictionary)
                    {
                        // For TextBox control items dictionary should be overidden instead of meging it.
                        if (this.GetType() == typeof(TextBox) && info.Name == PropertyNames.ItemsDictionary)
                        {
                            info.SetValue(this, oValue, null);
                        }
                        else
                        {
                            ((FmlDictionary)oCurrentValue).Merge((FmlDictionary)oValue);
                        }
                    }
                    // Runs after the generic copy above, so SelectedIndices itself is already
                    // updated. This step also syncs each item's Checked flag to the
                    // comma-separated list.
                    if (this is ListBox && string.Compare(info.Name, PropertyNames.SelectedIndices, false) == 0)
                    {
                        ListBox listControl = (ListBox)this;
                        // Single-select lists, or an empty index string, leave item checks
                        // untouched.
                        if (listControl.MultiSelect.ToBoolean() && !((string)oValue).IsEmpty() )
                        {
                            String[] selectedIndices = ((string)oValue).Split(',');
                            ListBoxItem[] lbItems = listControl.ItemsWithImages;
                            foreach (ListBoxItem item in lbItems)
                            {
                                // All items are unchecked first, so any index missing from the
                                // list ends up unchecked.
                                item.Checked = BoolOptions.False;
                            }

                            foreach(string strSelectedIndex in selectedIndices)
                            {
                                int itemIndex = strSelectedIndex.ToInt32(); 
                                // Example: "0,2" with three items checks items 0 and 2 and
                                // unchecks item 1. An index of 3 or more is skipped.
                                if( itemIndex < lbItems.Length )
                                {
                                    lbItems[itemIndex].Checked = BoolOptions.True;
                                }
                            }
                        }
                    }
                }
            }
            // True means the ids matched, not that anything changed.
            return true;
        }

        /// <summary>
        /// Determines the changes between the two elements and returns an element which has all the changes
        /// passed in as the parameter .
        /// </summary>
        /// <param name="compareFromElement">Element is which updates are considered</param>
        /// <returns>element with the changes, if there are any, null otherwise</returns>
        public virtual object GetChanges(FmlElementBase compareFromElement)
        {
            FmlElementBase changes = null;
            bool itemsClear = false;
            object oValue, oCurrentValue;
            object oChanges = null;
            // Element should not be null and id should be same for both elements.
            if ((compareFromElement == null) || (this.Id != compareFromElement.Id))
            {
                return null;
            }

            // This element is the newer side and compareFromElement is the baseline. This type's
            // properties are read from the baseline, so both should share the type.
            foreach (PropertyInfo info in this.GetType().GetProperties())
            {
                oChanges = null;
                oValue = info.GetValue(this, null);
                oCurrentValue = info.GetValue(compareFromElement, null);
                if (oValue != null)
                {
                    // Strings and Value types
                    if (oValue.GetType().IsValueType || (oValue.GetType() == typeof(string)))
                    {
                        // Unlike Merge, there is no DefaultValue check here. A value reset to its
                        // default still counts as a change, even though Merge will later ignore
                        // it.
                        if (!oValue.Equals(oCurrentValue))
                        {
                            oChanges = oValue;
                        }
                    }
                    if (oValue is FmlDictionary && oCurrentValue is FmlDictionary)
                    {
                        // When the element has a Clear property set to true, its whole items
                        // dictionary is cloned instead of diffed.
                        if (string.Compare(info.Name, PropertyNames.ItemsDictionary, false) == 0 &&
                            GetType().GetProperty(PropertyNames.Clear) != null &&
                            ((BoolOptions)this.GetType().GetProperty(PropertyNames.Clear).GetValue(this, null)).ToBoolean())
                        {
                            oChanges = ((FmlDictionary)oValue).Clone();
                            itemsClear = true;
                        }
                        else
                        {
                            // The dictionary's own GetChanges supplies the nested diff; a null
                            // result means no item changed.
                            oChanges = ((FmlDictionary)oValue).GetChanges((FmlDictionary)oCurrentValue);
                        }
                    }

                    if (oChanges != null)
                    {
                        if (changes == null)
                        {
                            // The result is created only on the first difference, so an unchanged
                            // element returns null. Activator needs a public parameterless
                            // constructor on the type.
                            changes = (FmlElementBase)Activator.CreateInstance(this.GetType());
                            changes.Id = Id;
                        }
                        info.SetValue(changes, oChanges, null);
                        if (itemsClear)
                        {
                            // On the clone path the result also carries Clear=True and the current
                            // selected index string. The cast requires the element to be a
                            // ListControlBase whenever this path is taken.
                            changes.GetType().GetProperty(PropertyNames.Clear).SetValue(changes, BoolOptions.True, null);
                            ((ListControlBase)changes).SelectedIndexString = ((ListControlBase)this).SelectedIndexString;
                        }
                    }
                }
            }
            return changes;
        }

        /// <summary>
        /// Set property value to new one.
        /// </summary>
        /// <typeparam name="T">value may be of any type</typeparam>
        /// <param name="currentValue">current property value</param>
        /// <param name="newValue">new property value</param>
        protected void SetPropertyValue<T>(ref T currentValue, T newValue)
        {
            // A null current value counts as a change even when the new value is also null.
            // Value-type fields are never null and go straight to Equals.
            if (currentValue == null)
            {
                currentValue = newValue;
                IsChanged = true;
            }
            else
            {
                // IsChanged is only set here, never cleared, so it records that some setter
                // changed a value since the flag was last reset. Example: X from -1 to 5 sets it,
                // while 5 to 5 does not.
                if (!currentValue.Equals(newValue))
                {
                    currentValue = newValue;
                    IsChanged = true;
                }
            }
        }

        /// <summary>
        /// Gets all the attribute attributes
        /// </summary>
        /// <returns></returns>
        public List<String> GetFmlAttributes()
        {
            List<String> attrList = new List<String>();
            // Only XML attribute names that FmlXmlTags also lists are returned. Properties with
            // XmlIgnore or an unlisted name are left out.
            List<String> tagList = FmlXmlTags.GetAllFmlTags();

            foreach (PropertyInfo info in this.GetType().GetProperties())
            {
                XmlAttributeAttribute attr = (XmlAttributeAttribute)Attribute.GetCustomAttribute(info, typeof(XmlAttributeAttribute), false);
                
                if( attr != null && tagList.Contains(attr.AttributeName))
                {
                    attrList.Add((attr).AttributeName);
                }
            }
            return attrList;
        }

        #region Properties
        /// <summary>
        /// Gets or sets attribute tag specified.
        /// </summary>
        [XmlIgnore]
        public virtual bool IdSpecified
        {
            // XmlSerializer checks a public bool named after a member plus "Specified" to decide
            // whether to write that member. Returning true always emits id, and the setter ignores
            // whatever deserialization assigns.
            get
            {
                return true;
            }
            set
            { }
        }

        /// <summary>
        /// Gets or Sets changed property value.
        /// </summary>
        [XmlIgnore]
        protected internal virtual bool IsChanged
        {
            // Being protected internal keeps it out of GetProperties(), so Merge and GetChanges
            // never copy or compare it. XmlIgnore keeps it out of the XML.
            get
            {
                return _changed;
            }
            set
            {
                _changed = value;
            }
        }
        #endregion Properties
    }
}
