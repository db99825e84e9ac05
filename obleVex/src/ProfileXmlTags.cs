using System;
using System.Runtime.InteropServices;

namespace obleVex
{
    /// <summary>
    /// Class to hold the xml tags for devices profile configuration
    /// </summary>
    [ComVisible(false)]
    static public class ProfileXmlTags
    {
        /// <summary>
        /// Root element for all profiles
        /// </summary>
        public const string ProfilesElement = "profiles";

        /// <summary>
        /// Attribute for active profile id
        /// </summary>
        public const string ActiveProfile = "active-profile";

        /// <summary>
        /// Version attribute for schema
        /// </summary>
        public const string VersionAttrib = "version";

        /// <summary>
        /// Profile element
        /// </summary>
        public const string ProfileElement = "profile";

        /// <summary>
        /// Attribute for the profile id
        /// </summary>
        public const string ProfileIdAttrib = "id";
               
        /// <summary>
        /// Attribute to indicate that the profile was configured
        /// by the admin console.
        /// </summary>
        public const string ConfiguredAttrib = "configured";

        /// <summary>
        /// Expected value for default profile indication.
        /// </summary>
        public const string DefaultProfileIdVal = "default";

        /// <summary>
        /// Attribute indicating whether agent prescan is to be used
        /// </summary>
        public const string PreScanFormAttrib = "prescanform";

        /// <summary>
        /// Attribute indicating whether NoUI mode is enabled
        /// </summary>
        public const string NoUIAttrib = "noUI";

        /// <summary>
        /// Values to be returned in the TLV stream in the form of image values in the profile
        /// </summary>
        public const string ImageAttrib = "image";

        /// <summary>
        /// Values to be returned in the TLV stream in the form of label values in the profile
        /// </summary>
        public const string LabelAttrib = "label";

        /// <summary>
        /// Values to be returned in the TLV stream in the form of description values in the profile
        /// </summary>
        public const string DescriptionAttrib = "description";
    }
}
