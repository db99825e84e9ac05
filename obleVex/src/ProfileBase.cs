/*
 * Supplies the attributes shared by scan profiles and the element that carries their
 * data-publishing keys. ProfileBase sets its three flags to False in its constructor, and because
 * they have no DefaultValue, XmlSerializer writes them on every profile, while null strings and a
 * null DpKeys are left out. DataPublishingKeys holds the keys as a list whose entries are written
 * as string, boolean, integer, datetime or float elements according to their runtime type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using calvaRex;
using System.IO;

namespace obleVex
{
    [Serializable]
    [ComVisible(false)]
    public abstract class ProfileBase :FmlElementBase
    {
        #region Constructor
        public ProfileBase()
        {
            // The flags start at False on every new profile, and deserialisation overwrites them
            // only where the XML has the attribute.
            Configured = BoolOptions.False;
            PreScanForm = BoolOptions.False;
            NoUI = BoolOptions.False;
        }
        #endregion Constructor

        #region Profilebase properties
        [XmlAttribute("configured")]
        public BoolOptions Configured { get; set; }
        
        [XmlAttribute("prescanform")]
        public BoolOptions PreScanForm { get; set; }

        [XmlAttribute("noUI")]
        public BoolOptions NoUI { get; set; }

        /// <summary>
        /// Label for the profile
        /// </summary>
        [XmlAttribute(AttributeName = "label")]
        public string Label { get; set; }

        /// <summary>
        /// Image file name for the profile. This Image has to be uploaded to the device. Providing just the filename will look at 
        /// href/support/ScanToAldenex/ Directory for the file.  Or, provide a fully qualified path.
        /// </summary>
        [XmlAttribute(AttributeName="image")]
        public string Image { get; set; }

        /// <summary>
        /// Description for the profile
        /// </summary>
        [XmlAttribute(AttributeName="description")]
        public string Description { get; set; }

        /// <summary>
        /// Data publishing keys
        /// </summary>
        [XmlElement("datapublishing")]
        public DataPublishingKeys DpKeys { get; set; }
        #endregion Profilebase properties
    }

    /// <summary>
    /// Class that handles the serialization and de-serialization of the Data Publishing Keys
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("datapublishing")]
    public class DataPublishingKeys
    {
        public DataPublishingKeys()
        {
            // Starts with an empty list so that deserialisation can append keys into it, and a
            // profile with no keys still has a non-null Keys.
            Keys = new List<PublishedKey>();
        }

        /// <summary>
        /// The keys are written one after another directly under datapublishing, with no wrapping
        /// list element; a key of a type not listed here cannot be serialised.
        /// </summary>
        [XmlElement("string", typeof(PublishedKey.StringKey))]
        [XmlElement("boolean", typeof(PublishedKey.BooleanKey))]
        [XmlElement("integer", typeof(PublishedKey.IntegerKey))]
        [XmlElement("datetime", typeof(PublishedKey.DateTimeKey))]
        [XmlElement("float", typeof(PublishedKey.FloatKey))]
        public virtual List<PublishedKey> Keys { get; set; }
    }
}
