using System;

namespace obleVex
{
    /// <summary>
    /// static class that houses all of the xml tags for connector service information
    /// </summary>
    static public class ConnectorServicesXmlTags
    {
        /// <summary>
        /// The tag for the element that defines the connector services
        /// </summary>
        public const string ServicesElement                     = "services";

        /// <summary>
        /// tag for the connector version element
        /// </summary>
        public const string Version                             = "version";

        /// <summary>
        /// tag for the connector encryption element
        /// </summary>
        public const string SupportsEncryption                  = "supports-encryption";

        /// <summary>
        /// tag for the connector searchable text element
        /// </summary>
        public const string SupportsSearchabletext              = "supports-searchabletext";

        /// <summary>
        /// tag for the connector file formats element
        /// </summary>
        public const string SupportsFileformats                 = "supports-fileformats";
        
        /// <summary>
        /// tag for the connector batching element
        /// </summary>
        public const string SupportsBatching                    = "supports-batching";

        /// <summary>
        /// tag for the connector blank page removal element
        /// </summary>
        public const string SupportsBlankpageremoval            = "supports-blankpageremoval";

        /// <summary>
        /// tag for the connector file name support element
        /// </summary>
        public const string SupportsFilenaming                  = "supports-filenaming";

        /// <summary>
        /// tag for the connector create on demand support element
        /// </summary>
        public const string SupportsCreateOnDemand              = "supports-createondemand";
    }
}
