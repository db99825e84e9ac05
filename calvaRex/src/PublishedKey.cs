/*
 * Defines the typed keys a publishing profile can declare, each serialized by XmlSerializer as an
 * element whose XML attributes carry its id, an optional description and its type-specific limits.
 * PublishedKey holds the shared id and description, and the nested StringKey, IntegerKey,
 * FloatKey, BooleanKey and DateTimeKey subclasses add length, range or format settings. KeyTypes
 * maps each element name to the subclass to use. Length and range limits use -1 to mean not set.
 * GetOptionalAttributes builds a text form in which each subclass writes its set limits first and
 * the base class appends the description.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace calvaRex
{
    [Serializable]
    public class PublishedKey
    {

        #region Source attribute internal tags

        /// <summary>
        /// Marks a length or range limit as unset. A real limit of exactly -1 therefore cannot be
        /// expressed and is treated as unset.
        /// </summary>
        internal const int DefaultValue = -1;
        internal const string StringDefaultValue = "";
        /// <summary>
        /// Built once by the static constructor and returned as the same instance to every caller
        /// of KeyTypes.
        /// </summary>
        private static Dictionary<string, Type> _keyTypesDict;

        private const string _description = "Description: ";

        /// <summary>
        /// The attribute constants match the XmlAttribute names on the properties below, and the
        /// five type constants match both the XmlRoot names and the KeyTypes dictionary keys.
        /// </summary>
        public class XmlTags
        {
            public const string DataPublishing = "datapublishing";
            public const string Id = "id";
            public const string MinLength = "minLength";
            public const string MaxLength = "maxLength";
            public const string MinRange = "minRange";
            public const string MaxRange = "maxRange";
            public const string Format = "format";
            public const string Description = "description";

            public const string BooleanKey = "boolean";
            public const string FloatKey = "float";
            public const string IntegerKey = "integer";
            public const string StringKey = "string";
            public const string DateTimeKey = "datetime";
        }

        #endregion

        #region Properties

        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor. Setting Description to empty means
        /// GetOptionalAttributes starts with no description and the XML leaves the attribute out.
        /// </summary>
        public PublishedKey() 
        {
            Description = string.Empty;
        }

        /// <summary>
        /// Registers the five element names with their subclasses. Dictionary.Add throws on a
        /// duplicate key, so each name can appear only once.
        /// </summary>
        static PublishedKey()
        {
            _keyTypesDict = new Dictionary<string, Type>();
            _keyTypesDict.Add(XmlTags.BooleanKey, typeof(BooleanKey));
            _keyTypesDict.Add(XmlTags.DateTimeKey, typeof(DateTimeKey));
            _keyTypesDict.Add(XmlTags.FloatKey, typeof(FloatKey));
            _keyTypesDict.Add(XmlTags.IntegerKey, typeof(IntegerKey));
            _keyTypesDict.Add(XmlTags.StringKey, typeof(StringKey));
        }


        public PublishedKey(string id) 
        {
            Id = id;
            Description = string.Empty;
        }

        /// <summary>
        /// With an empty-string default, XmlSerializer writes no description attribute while
        /// Description is empty.
        /// </summary>
        [XmlAttribute("description")]
        [DefaultValue("")]
        public string Description { get; set; }

        /// <summary>
        /// Returns the element name of the concrete key type. Each subclass overrides it with its
        /// XmlTags constant, while the base returns the class name.
        /// </summary>
        public virtual string GetTypeString() 
        {
            return "PublishedKey";
        }

        /// <summary>
        /// Builds the description fragment that subclasses append after their limits. For
        /// Description "Zip code" it returns "&lt;br/&gt;Description: Zip code " with a trailing
        /// space. A null Description also differs from string.Empty and takes the first branch.
        /// </summary>
        public virtual string GetOptionalAttributes() 
        {
            if (Description != string.Empty)
            {
                return string.Format("<br/>{0}{1} ", _description, Description);
            }
            else
            {
                return string.Empty;
            }
        }

        public static Dictionary<string, Type> KeyTypes
        {
            get { return _keyTypesDict; }
        }

        #endregion

        #region Child Key Classes

        [Serializable]
        [XmlRoot("string")]
        public class StringKey : PublishedKey
        {
            /// <summary>
            /// Every constructor starts with both length limits unset. The zero- and one-argument
            /// constructors default Format to StringFormats[0], "None".
            /// </summary>
            public StringKey()
            {
                MinLength = DefaultValue;
                MaxLength = DefaultValue;
                Format = StringFormats[0];
            }
            public StringKey(string id)
                : base(id)
            {
                MinLength = DefaultValue;
                MaxLength = DefaultValue;
                Format = StringFormats[0];
            }

            public StringKey(string id, string stringFormat)
                : base(id)
            {
                MinLength = DefaultValue;
                MaxLength = DefaultValue;
                Format = stringFormat;
            }

            /// <summary>
            /// Left out of the XML while it equals -1, because XmlSerializer skips a member whose
            /// value matches its DefaultValue.
            /// </summary>
            [XmlAttribute("minLength")]
            [DefaultValue(DefaultValue)]
            public int MinLength { get; set; }

            [XmlAttribute("maxLength")]
            [DefaultValue(DefaultValue)]
            public int MaxLength { get; set; }

            public override string GetTypeString()
            {
                return XmlTags.StringKey;
            }

            /// <summary>
            /// For example, MinLength 2, MaxLength -1 and Description "Zip" give "minLength=2
            /// &lt;br/&gt;Description: Zip ". Format is not part of this text. Each fragment ends
            /// in a space, so the pieces join without a separator.
            /// </summary>
            public override string GetOptionalAttributes()
            {
                string attributes = string.Empty;
                if (MinLength != PublishedKey.DefaultValue)
                {
                    attributes = string.Format("{0}={1} ", XmlTags.MinLength, MinLength);
                }

                if (MaxLength != PublishedKey.DefaultValue)
                {
                    attributes += string.Format("{0}={1} ", XmlTags.MaxLength, MaxLength);
                }

                attributes += base.GetOptionalAttributes();

                return attributes;
            }

            [XmlAttribute("format")]
            public string Format { get; set; }

            /// <summary>
            /// These are the format values offered for string keys; index 0 is the constructors'
            /// default.
            /// </summary>
            public static string[] StringFormats = new string[] { "None", "AlphaNumeric", "Numeric" };
        }

        [Serializable]
        [XmlRoot("float")]
        public class FloatKey : PublishedKey
        {
            public FloatKey()
            {
                MinRange = DefaultValue;
                MaxRange = DefaultValue;
            }
            public FloatKey(string id)
                : base(id)
            {
                MinRange = DefaultValue;
                MaxRange = DefaultValue;
            }

            [XmlAttribute("minRange")]
            [DefaultValue(DefaultValue)]
            public float MinRange { get; set; }

            [XmlAttribute("maxRange")]
            [DefaultValue(DefaultValue)]
            public float MaxRange { get; set; }

            public override string GetTypeString()
            {
                return XmlTags.FloatKey;
            }

            /// <summary>
            /// Builds the same layout as StringKey, using minRange and maxRange. string.Format
            /// renders the float in the current culture, so 0.5 can appear as "0,5".
            /// </summary>
            public override string GetOptionalAttributes()
            {
                string attributes = string.Empty;
                // The float is compared exactly with -1, so only a bound of exactly -1 counts as
                // unset.
                if (MinRange != PublishedKey.DefaultValue)
                {
                    attributes = string.Format("{0}={1} ", XmlTags.MinRange, MinRange);
                }

                if (MaxRange != PublishedKey.DefaultValue)
                {
                    attributes += string.Format("{0}={1} ", XmlTags.MaxRange, MaxRange);
                }

                attributes += base.GetOptionalAttributes();

                return attributes;
            }

        }

        [Serializable]
        [XmlRoot("boolean")]
        public class BooleanKey : PublishedKey
        {
            /// <summary>
            /// Boolean keys have no limits of their own, so their GetOptionalAttributes text holds
            /// at most the description.
            /// </summary>
            public BooleanKey() { }
            public BooleanKey(string id) : base(id) { }

            public override string GetTypeString()
            {
                return XmlTags.BooleanKey;
            }
        }

        [Serializable]
        [XmlRoot("integer")]
        public class IntegerKey : PublishedKey
        {

            public IntegerKey()
            {
                MinRange = DefaultValue;
                MaxRange = DefaultValue;
            }
            public IntegerKey(string id)
                : base(id)
            {
                MinRange = DefaultValue;
                MaxRange = DefaultValue;
            }

            [XmlAttribute("minRange")]
            [DefaultValue(DefaultValue)]
            public int MinRange { get; set; }

            [XmlAttribute("maxRange")]
            [DefaultValue(DefaultValue)]
            public int MaxRange { get; set; }

            public override string GetTypeString()
            {
                return XmlTags.IntegerKey;
            }

            /// <summary>
            /// For example, MinRange 1 and MaxRange 99 give "minRange=1 maxRange=99 ", followed by
            /// any description fragment.
            /// </summary>
            public override string GetOptionalAttributes()
            {
                string attributes = string.Empty;
                if (MinRange != PublishedKey.DefaultValue)
                {
                    attributes = string.Format("{0}={1} ", XmlTags.MinRange, MinRange);
                }

                if (MaxRange != PublishedKey.DefaultValue)
                {
                    attributes += string.Format("{0}={1} ", XmlTags.MaxRange, MaxRange);
                }

                attributes += base.GetOptionalAttributes();

                return attributes;
            }
        }

        [Serializable]
        [XmlRoot("datetime")]
        public class DateTimeKey : PublishedKey
        {
            /// <summary>
            /// Both lists end in "None". The zero- and one-argument constructors set Format to
            /// DateFormats[0] alone, with no time part.
            /// </summary>
            public static string[] DateFormats = new string[] { "MM/dd/yyyy", "MM/dd/yy", "dd/MM/yyyy", "dd/MM/yy", "yyyy/MM/dd", "yy/MM/dd", "None" };
            public static string[] TimeFormats = new string[] { "HH:mm:ss", "hh:mm:ss (AM/PM)", "HH:mm", "hh:mm (AM/PM)", "None" };
            public DateTimeKey() 
            { 
                Format = DateFormats[0]; 
            }

            public DateTimeKey(string id) : base(id) 
            { 
                Format = DateFormats[0]; 
            }

            /// <summary>
            /// Joins the two parts with one space, so "MM/dd/yy" and "HH:mm" become "MM/dd/yy
            /// HH:mm".
            /// </summary>
            public DateTimeKey(string id, string dateFormat, string timeformat)
                : base(id)
            {
                Id = id;
                Format = dateFormat + " " + timeformat;
            }

            public DateTimeKey(string id, string dateTimeFormat) : base(id)
            {
                Id = id;
                Format = dateTimeFormat;
            }

            /// <summary>
            /// This property has no DefaultValue, so a non-null Format is always written to the
            /// XML. DateTimeKey does not override GetOptionalAttributes, so the format never
            /// appears in that text.
            /// </summary>
            [XmlAttribute("format")]
            public string Format { get; set; }

            public override string GetTypeString()
            {
                return XmlTags.DateTimeKey;
            }
        }
        #endregion

        /// <summary>
        /// Internal implementation only
        /// </summary>
        internal class MappedXmlTags
        {
            /// <summary>
            /// Each of the seven base attribute names, from id to status, has a counterpart that
            /// carries the value prefix. Root and KeyMap have no such counterpart.
            /// </summary>
            public const string Root = "ALDENEX_DATAPUBLISHING";
            public const string KeyMap = "keymap";
            public const string IdAttrib = "id";
            public const string TypeAttrib = "type";
            public const string FormatAttrib = "format";
            public const string SourceAttrib = "source";
            public const string ProfileIdAttrib = "profileId";
            public const string FilterAttrib = "filter";
            public const string ValueIdAttrib = "valueId";
            public const string ValueTypeAttrib = "valueType";
            public const string ValueFormatAttrib = "valueFormat";
            public const string ValueSourceAttrib = "valueSource";
            public const string ValueProfileIdAttrib = "valueProfileId";
            public const string ValueFilterAttrib = "valueFilter";
            public const string StatusAttrib = "status";
            public const string ValueStatusAttrib = "valueStatus";
        }
    }
}
