/*
 * Serializes to a services element whose attributes declare which features a connector supports.
 * The constructor fills in defaults, so a fresh instance advertises encryption, searchable text,
 * blank page removal and file naming, but not batching.
 */
using System;
using System.Xml.Serialization;

namespace obleVex
{
    [Serializable]
    [XmlRoot(ElementName="services")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ConnectorServices
    {
        [XmlAttribute("version")]
        public double Version
        {
            get;
            set;
        }

        [XmlAttribute("supports-encryption")]
        public bool Encryption
        {
            get;
            set;
        }

        [XmlAttribute("supports-searchabletext")]
        public bool SearchableText
        {
            get;
            set;
        }

        [XmlAttribute("supports-batching")]
        public bool Batching
        {
            get;
            set;
        }

        [XmlAttribute("supports-fileformats")]
        public string FileFormats
        {
            get;
            set;
        }

        [XmlAttribute("supports-blankpageremoval")]
        public bool BlankPageRemoval
        {
            get;
            set;
        }

        [XmlAttribute("supports-filenaming")]
        public bool FileNaming
        {
            get;
            set;
        }

        /// <summary>
        /// A public field rather than a property, initialized inline. XmlSerializer writes public
        /// fields too, so it still appears as an attribute.
        /// </summary>
        [XmlAttribute("supports-createondemand")]
        public bool CreateOnDemand = true;

        /// <summary>
        /// Constructor which will initialize connectorservices to the latest
        /// </summary>
        public ConnectorServices()
        {
            // Initialize the default supported values
            Version = (double)5.0;
            Encryption = true;
            SearchableText = true;
            Batching = false;
            // A comma-separated list of format codes, stored as one string attribute.
            FileFormats = "0,1,2,3,4";
            BlankPageRemoval = true;
            FileNaming = true;
        }
    }

}
