/*
 * Keeps prompt-screen form elements in a dictionary keyed by element Id, while XmlSerializer sees
 * them as a flat array. On Controls.Control, XML element names such as listbox or button map to
 * control types. Its getter builds the array from the dictionary through ValuesToArray, and its
 * setter refills the dictionary through ArrayToDictionary. FmlDictionary pairs elements by key to
 * deep-clone, to merge values in from another dictionary of the same runtime type, and to build a
 * dictionary of only the changed elements. The per-element work is left to each element's own
 * Clone, Merge and GetChanges. A static reflection search collects elements that expose a named
 * property, looking into list control items and nested element collections.
 */
namespace obleVex
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Serialization;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Controls is a collection class that holds an array of one or 
    /// more controls in a Prompts forms package (DLL).
    /// </summary>
    [System.Serializable]
    [XmlRoot("controls")]
    [ComVisible(false)]
    public class Controls : FmlDictionary
    {
        /// <summary>
        /// Controls - This is a Property Editor property that collects one or
        /// more controls to be used on the UI.
        /// </summary>
        [XmlElement("listbox", typeof(ListBox))]
        [XmlElement("checkbox", typeof(CheckBox))]
        [XmlElement("combobox", typeof(ComboBox))]
        [XmlElement("toggleset", typeof(ToggleSet))]
        [XmlElement("picturebox", typeof(Picturebox))]
        [XmlElement("textbox", typeof(TextBox))]
        [XmlElement("panel", typeof(Panel))]
        [XmlElement("radioset", typeof(Radioset))]
        [XmlElement("button", typeof(Button))]
        [XmlElement("keypad", typeof(Keypad))]
        [XmlElement("label", typeof(Label))]
        [XmlElement("line", typeof(Line))]
        public virtual Control[] Control
        {
            get
            {
                // A new array is built on every read, so editing the returned array does not
                // change the dictionary. A stored element that is not a Control makes the cast in
                // ValuesToArray throw InvalidCastException.
                return this.ValuesToArray<Control>();
            }
            set
            {
                // Setting null keeps the current elements. Any other array replaces them all, and
                // a repeated Id throws ArgumentException after the elements before it were added.
                this.ArrayToDictionary(value);
            }
        }
    }
    /// <summary>
    /// Wraps a Dictionary of FmlElements which prevents Indexer elements from being serialized by XmlSerialzation
    /// </summary>
    [ComVisible(false)]
    [Serializable]
    public class FmlDictionary : ICloneable
    {
        /// <summary>
        /// Make a new shadow copy and then duplicate all the controls
        /// so that the new object is completely independent of its source.
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // MemberwiseClone copies the dictionary reference, so a fresh dictionary is assigned
            // next. Without it, the clone and the source would share and change the same entries.
            FmlDictionary Clone = (FmlDictionary)this.MemberwiseClone();

            // These elements need to be cloned as well
            Clone._fmlElementDict = new Dictionary<string, FmlElementBase>();
            FmlElementBase tmpElementBase;
            foreach (KeyValuePair<string, FmlElementBase> fmlElement in this._fmlElementDict)
            {
                tmpElementBase = (FmlElementBase)fmlElement.Value.Clone();
                // Entries are re-keyed by each clone's Id rather than the original key. An element
                // stored through the indexer under another name therefore ends up under its Id,
                // and two elements with the same Id make Add throw.
                Clone._fmlElementDict.Add(tmpElementBase.Id, tmpElementBase);
            }
            return Clone;
        }
        /// <summary>
        /// compare all children in both dictionary if its found then update the data from 
        /// mergeFromDict inside this obj. Note that the children in this.fmlElements are updated
        /// not the children in mergeFromDict.
        /// </summary>
        /// <param name="mergeFromDict"></param>
        /// <returns></returns>
        public virtual bool Merge(FmlDictionary mergeFromDict)
        {
            FmlElementBase toElementBase = null;
            bool retVal = false;
            // Types must match exactly: merging a plain FmlDictionary into a Controls returns
            // false without touching anything.
            if (mergeFromDict.GetType() != this.GetType())
            {
                return retVal;
            }
           
            foreach (KeyValuePair<string, FmlElementBase> fromElementBase in mergeFromDict._fmlElementDict)
            {
                // Only keys present in both dictionaries are merged. Elements found only in
                // mergeFromDict are not added, and those found only here stay as they are.
                if(this._fmlElementDict.TryGetValue(fromElementBase.Key, out toElementBase))
                {
                    // if the above element is itself a collection of compound elements then
                    // this method is called recursively.
                    retVal |= toElementBase.Merge(fromElementBase.Value);
                }
            }
            return retVal;
        }
        /// <summary>
        /// asks each item in this collection to call GetChanges(ref otherControl, bool:clone) on 
        /// the corresponding control passed in as a parameter.
        /// </summary>
        /// <param name="compareFromDict"></param>
        /// <returns>
        /// returns a new object of the same type as this object (FmlDictionary), containing
        /// only those control properties that have been changed. The return can also be NULL
        /// if no changes are found.
        /// </returns>
        public virtual object GetChanges(FmlDictionary compareFromDict)
        {
            // check types. the basic assumption is that they are both subclasses of FmlDictionary of the same type
            if (compareFromDict.GetType() != this.GetType())
            {
                // A type mismatch returns the boxed value false, not null or a dictionary, so
                // callers must check the result's type before casting it.
                return false;
            }

            object returnDictionaryObj = null;
            FmlElementBase compareFromElement = null;
            FmlElementBase changesElement = null;
            // Only this dictionary's keys are walked, so elements present only in compareFromDict
            // never appear in the result.
            foreach (KeyValuePair<string, FmlElementBase> baseElement in this._fmlElementDict)
            {
                if (compareFromDict._fmlElementDict.TryGetValue(baseElement.Key, out compareFromElement))
                {
                    changesElement = (FmlElementBase)baseElement.Value.GetChanges(compareFromElement);
                }
                else
                {
                    // if there is no source against which we can compare, then assume its easier to
                    // make copy of it and return
                    changesElement = (FmlElementBase)baseElement.Value.Clone();
                }
                // A null from the element's GetChanges is skipped. Example: this holds A and B,
                // compareFromDict holds only A, and A's GetChanges returns null; the result then
                // holds only a clone of B.
                if (changesElement != null)
                {
                    if (returnDictionaryObj == null)
                    {
                        // The result is created lazily through the runtime type's parameterless
                        // constructor, so null is returned when no element yields a change.
                        returnDictionaryObj = Activator.CreateInstance(this.GetType());
                    }
                    ((FmlDictionary)returnDictionaryObj)._fmlElementDict.Add(changesElement.Id, changesElement);
                }
            }
            return returnDictionaryObj;
        }

        /// <summary>
        /// Private, so XmlSerializer never writes it directly; its contents reach XML only through
        /// an array property of a subclass, such as Controls.Control. Keys are normally element
        /// Ids, but the indexer setter can store under any name.
        /// </summary>
        Dictionary<string, FmlElementBase> _fmlElementDict = new Dictionary<string, FmlElementBase>();

        /// <summary>
        /// Returns an array of all the keys in the dictionary.
        /// </summary>
        /// <returns></returns>
        public virtual string[] KeysToArray()
        {
            // The array is sized to Count and filled in the dictionary's enumeration order.
            string[] fmlKeys = new string[_fmlElementDict.Count];
            int i = 0;
            foreach (KeyValuePair<string, FmlElementBase> fmlElement in _fmlElementDict)
            {
                fmlKeys[i] = fmlElement.Key;
                i++;
            }
            return fmlKeys;
        }

        /// <summary>
        /// Converts the data dictionary of the wrapper class to an array so that internal members
        /// can be serialized and exposed as XML data.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public virtual T[] ValuesToArray<T>() where T : FmlElementBase
        {
            T[] tmpControl = new T[_fmlElementDict.Count];
            int i = 0;
            foreach (KeyValuePair<string, FmlElementBase> fmlElement in _fmlElementDict)
            {
                tmpControl[i] = (T)fmlElement.Value;
                i++;
            }
            return tmpControl;
        }
        /// <summary>
        /// Parses a collection of values into an FmlElement Dictionary
        /// and keeps the internal data dictionary
        /// </summary>
        /// <param name="value"></param>
        public virtual void ArrayToDictionary(FmlElementBase[] value)
        {
            if (value == null)
            {
                return;
            }
            this._fmlElementDict.Clear();
            for (int i = 0; i < value.Length; i++)
            {
                // A null element in the array makes the Id access throw NullReferenceException,
                // leaving the dictionary partly filled.
                _fmlElementDict.Add(value[i].Id, value[i]);
            }
        }

        /// <summary>
        /// The indexer is localized to each inherited class so that
        /// no exception is thrown when there is no listing. It is the coders
        /// responsibility to refer to a valid item upon which to call this indexer.
        /// </summary>
        [XmlIgnore]
        public virtual FmlElementBase this[string name]
        {
            get
            {
                if (this._fmlElementDict == null)
                {
                    return null;
                }
                else
                {
                    // A missing name throws KeyNotFoundException; TryGetValue or ContainsKey avoid
                    // that.
                    return _fmlElementDict[name];
                }        
            }
            set
            {
                // Stores under the given name even if it differs from value.Id, unlike Add, which
                // always keys by Id.
                _fmlElementDict[name] = value;
            }
        }

        /// <summary>
        /// Is there a key in this dictionary for the key provided.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public virtual bool ContainsKey(string key)
        {
            return this._fmlElementDict.ContainsKey(key);
        }

        /// <summary>
        /// Remove an entry from the FmlDictionary based on the key. Internally,
        /// calls dictionary removes a value from the control dictionary object that was created here.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Remove(string key)
        {
            return _fmlElementDict.Remove(key);
        }

        /// <summary>
        /// Returns the number of controls in the dictionary.
        /// </summary>
        [XmlIgnore]
        public virtual int Count
        {
            get
            {
                if (this._fmlElementDict == null)
                {
                    return 0;
                }
                else
                {
                    return this._fmlElementDict.Count;
                }
            }
        }

        /// <summary>
        /// Use TryGetValue(key, value) method available with the Dictionary class to 
        /// determine if key is available in the FMLDictionary. Internally, it simply calls the 
        /// corresponding method on the dictionary object added earlier.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool TryGetValue(string key, out FmlElementBase value)
        {
            return _fmlElementDict.TryGetValue(key, out value);
        }

        /// <summary>
        /// This methods adds any tool or control to the end of the dictionary holding all of the controls etc.
        /// </summary>
        /// <param name="value"></param>
        public virtual void Add(FmlElementBase value)
        {
            // An element whose Id is already present replaces the old one, whereas
            // ArrayToDictionary throws on a repeated Id.
            _fmlElementDict[value.Id] = value; 
        }
        /// <summary>
        /// Simply clears the dictionary of any values.
        /// </summary>
        public virtual void Clear()
        {
            _fmlElementDict.Clear();
        }

        // Get list of items/objects from a LIST of objects.
        // If an object itself has a property named searchProperty
        // then return that object
        //  OR
        // If that object has a property named
        // descendantsCollectionName then call this method recursivley on the
        // value of that Property

        // Ex is  GetElementswithProperty(Controls , ItemsWithImages, "controls")

        static public IEnumerable<FmlElementBase> GetElementswithProperty(FmlElementBase[] elementsArray, string searchProperty, string descendantsCollectionName)
        {
            // These queries are deferred and run when the caller enumerates the result, except
            // descendantControls, which the foreach below runs at once. This one keeps top-level
            // elements whose runtime type has a public property named searchProperty.
            var elementsWithProperty =
                from element 
                in elementsArray.Cast<FmlElementBase>()
                where element.GetType().GetProperty(searchProperty) != null
                select element;
            // Selects elements assignable to ListControlBase that have an ItemsWithImages property
            // typed ImageItem[], ToggleSetItem[] or ListBoxItem[]. The property name is fixed
            // here, whatever searchProperty is.
            var controlsWithSearchItem = 
                from listControl in
                (from element in elementsArray.Cast<FmlElementBase>()
                 select new { element, elementPropertyInfo = element.GetType().GetProperty("ItemsWithImages", typeof(ImageItem[]))})
                .Select(elem => new {elem, togglesetPropertyInfo = elem.element.GetType().GetProperty("ItemsWithImages", typeof(ToggleSetItem[]))})
                .Select(elem => new {elem, listboxPropertyInfo = elem.elem.element.GetType().GetProperty("ItemsWithImages", typeof(ListBoxItem[]))})
                where typeof(ListControlBase).IsAssignableFrom(listControl.elem.elem.element.GetType())
                    && (listControl.elem.elem.elementPropertyInfo !=null
                    || listControl.elem.togglesetPropertyInfo != null
                    || listControl.listboxPropertyInfo != null )
                select (ListControlBase)listControl.elem.elem.element;

            // Flattens each such control's ItemsDictionary into its items and keeps the items
            // whose runtime type has searchProperty, so matching items inside list controls are
            // returned next to matching controls.
            var imageItemsContolls =
                from controlswithImages in
                    (from listControl in controlsWithSearchItem
                     select new { element = listControl, elementDict = listControl.ItemsDictionary.ValuesToArray<FmlElementBase>()})
                from imageItem in controlswithImages.elementDict
                where (controlswithImages.elementDict != null && imageItem.GetType().GetProperty(searchProperty) != null)
                select imageItem;
            
            // Union drops repeats by the elements' equality, so an element matched both ways
            // appears once.
            elementsWithProperty = elementsWithProperty.Union(imageItemsContolls);

            var descendantControls =
                from element in elementsArray.Cast<FmlElementBase>()
                where element.GetType().GetProperty(descendantsCollectionName) != null
                select element;
            PropertyInfo nestedElementProperty;
            foreach (FmlElementBase element in descendantControls)
            {
                nestedElementProperty = element.GetType().GetProperty(descendantsCollectionName);
                // The descendants property must hold an FmlElementBase[], which is searched
                // recursively with the same names. Example: for [P, T], where P's descendants
                // property holds [C], the result joins matches among P and T, items of their list
                // controls, and the same searches over [C]. A null collection makes Cast throw
                // ArgumentNullException.
                elementsWithProperty = elementsWithProperty.Union(GetElementswithProperty((FmlElementBase[])nestedElementProperty.GetValue(element, null), searchProperty, descendantsCollectionName));
            }
            return elementsWithProperty;
        }
    }
}
