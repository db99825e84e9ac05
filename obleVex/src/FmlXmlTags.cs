/*
 * Gathers the element, attribute and event names of the form markup as public string constants,
 * grouped by where each may appear: children of the root, handler attributes, control elements,
 * attributes shared by forms and controls, control-only and form-only attributes, request and
 * response parts, and push-button results. Code that builds or reads the markup refers to these
 * constants instead of repeating literals. GetAllFmlTags reads the class back through reflection
 * and returns the value of each constant, so a caller can compare the tag set it expects with the
 * one this assembly carries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;

using aldeNexTracing;
using aldeNexEncryption;

namespace obleVex
{
    /// <summary>
    /// Class to hold all tags for form xml strings
    /// </summary>
    [ComVisible(false)]
    static public class FmlXmlTags
    {
        #region group tags

        // FML Root element
        public const string FormElement = "form";

        // root element children
        public const string NavigationElement = "navigation";
        public const string NavButtonElement = "navbutton";
        public const string ControlsElement = "controls";
        public const string HandlersElement = "handlers";
        public const string HandlerElement = "handler";
        
        // handler attributes
        public const string NotifyAttrib = "notify";
        public const string SourceAttrib = "source";
        public const string TargetAttrib = "target";

        // control tags
        public const string ButtonElement = "button";
        public const string TogglesetElement = "toggleset";
        public const string CheckboxElement = "checkbox";
        public const string ComboboxElement = "combobox";
        public const string KeypadElement = "keypad";
        public const string LabelElement = "label";
        public const string LineElement = "line";
        public const string ListboxElement = "listbox";
        public const string PanelElement = "panel";
        public const string PictureBoxElement = "picturebox";
        public const string RadiosetElement = "radioset";
        public const string TextboxElement = "textbox";        
        /// <summary>
        /// Also the root name ToggleSetItem declares through XmlRoot, so a toggle-set item
        /// serialized on its own is written as an "item" element.
        /// </summary>
        public const string ItemElement = "item";
        
        // attributes that can live at control level or form level
        public const string IdAttrib = "id";
        public const string TextAttrib = "text";
        public const string EnabledAttrib = "enabled";
        public const string VisibleAttrib = "visible";
        public const string TagAttrib = "tag";
        public const string CheckedAttrib = "checked";
        /// <summary>
        /// XML attribute names are case sensitive, so these camelCase values must be matched
        /// exactly; "selectedindex" would not be read as SelectedIndexAttrib.
        /// </summary>
        public const string SelectedIndexAttrib = "selectedIndex";
        public const string SelectedTextAttrib = "selectedText";
        public const string SelectedTagAttrib = "selectedTag";
        public const string StyleAttrib = "style";
        
        // attributes that live only at control level
        public const string SelectedIndicesAttrib = "selectedIndices";    // comma seperated ints
        public const string AlignAttrib = "align";
		public const string XAttrib = "x";
		public const string YAttrib = "y";
		public const string WidthAttrib = "width";
		public const string HeightAttrib = "height";
        public const string HelpTextAttrib = "helpText";
        public const string ImageAttrib = "image";
        public const string ImageAlignAttrib = "imageAlign";
        public const string ImageStyleAttrib = "imageStyle";
        public const string ImageStyleSizeAttrib = "imageStyleSize";
        public const string TabIndexAttrib = "tabIndex";
        /// <summary>
        /// Holds the same value as LabelElement, so the string "label" names a control element or
        /// an attribute only by where it appears, and GetAllFmlTags returns it twice.
        /// </summary>
        public const string LabelAttrib = "label";
        public const string LabelAlignAttrib = "labelAlign";
        public const string ClearAttrib = "clear";
        public const string TextColorAttrib = "textColor";
        public const string TextAlignAttrib = "textAlign";
        public const string BorderAttrib = "border";
        public const string DirectionAttrib = "direction";
        public const string FormatAttrib = "format";
        public const string MinLengthAttrib = "minLength";
        public const string MaxLengthAttrib = "maxLength";
        public const string MinRangeAttrib = "minRange";
        public const string MaxRangeAttrib = "maxRange";
        public const string SpinIntervalAttrib = "spinInterval";
        public const string AutoCompleteAttrib = "autoComplete";
        public const string MultiLineAttrib = "multiLine";
        public const string RequiredAttrib = "required";
        public const string ShowColonAttrib = "showColon";
        public const string IgnoreLFAttrib = "ignoreLF";
        public const string ShowEllipsisAttrib = "showEllipsis";
        public const string LabelWidthAttrib = "labelWidth";
        public const string NotifyAlwaysAttrib = "notifyAlways";
        public const string ShowDropListAttrib = "showDropList";

        // these attributes live at form level only
        public const string MultiSelectAttrib = "multiSelect";
        public const string SelectAllAttrib = "selectAll";
        public const string SelectNoneAttrib = "selectNone";
        
        // attributes that live at both form and request level
        public const string ConnectorAttrib = "connector";
        public const string TypeAttrib = "type";
        /// <summary>
        /// The same string "version" is also defined in ProfileXmlTags and
        /// ConnectorServicesXmlTags; the three constants are separate, so changing one leaves the
        /// others as they are.
        /// </summary>
        public const string VersionAttrib = "version";

        // these attributes live at form level only
        public const string InitialFocusAttrib = "initialFocus";
        public const string DefaultButtonAttrib = "defaultButton";
        public const string TimeOutAttrib = "timeOut";
        public const string StatusBarTextAttrib = "statusBarText";
        public const string StatusBarImageStyleAttrib = "statusBarImageStyle";
        public const string RefreshAttrib = "refresh";
        public const string ControlFitToWidthAttrib = "controlFitToWidth";

        // Form event names
        public const string OnLoadEvent        = "onLoad";
        /// <summary>
        /// The value is "onTimeOut" with a capital O while the constant's name spells Timeout, so
        /// markup and handlers must match on the value, not on the constant's name.
        /// </summary>
        public const string OnTimeoutEvent     = "onTimeOut";
        public const string OnEnterEvent       = "onEnter";
        public const string OnLeaveEvent       = "onLeave";
        public const string OnClickEvent       = "onClick";
        public const string OnSearchEvent      = "onSearch";
        public const string OnSelectEvent      = "onSelect";

        // Request attributes
        public const string RequestElement          = "request";
        public const string RequestControlIdAttrib  = "controlId";

        // Response attributes
        public const string ResponseElement         = "response";

        // push button result attributes
        public const string FilesElement            = "files";
        public const string FileElement             = "file";
        public const string DataAttrib              = "data";

        #endregion group tags
        
        /// <summary>
        /// This function is to be used by the client that calls SDK to check if SDK
        /// is proper and as expected.
        /// </summary>
        /// <returns>List of FML XML Tags</returns>
        static public List<string> GetAllFmlTags()
        {
            var outList = new List<string>();

            Type type = typeof(FmlXmlTags);
            
            // Static and Public pick up every constant, since a const is compiled as a public
            // static literal field, and DeclaredOnly keeps out anything inherited. Reflection does
            // not promise an order for GetFields, so callers should not rely on the list following
            // declaration order.
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly);

            foreach (var field in fields)
            {
                // The argument to GetValue is ignored for a static field. The cast holds because
                // every public static field here is a string; adding a public static field of
                // another type would make this throw InvalidCastException.
                outList.Add((string)field.GetValue(typeof(FmlXmlTags)));
            }

            // The count equals the number of public constants with duplicates kept, for example
            // both "label" entries, so a caller comparing sets should not expect distinct values.
            return outList;
        }
	}
}
