using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace obleVex
{
    /// <summary>
    /// Interface to provide a native implementation of license.
    /// </summary>
    [ComVisible(false)]
    public interface ILicense
    {
        /// <summary>
        /// Type of license i.e, try, full, evaluation, etc...
        /// </summary>
        LicenseType LicenseType { get; }

        /// <summary>
        /// DateTime object that retrieves the expiration date of the 
        /// license, if it has an expiration
        /// </summary>
        DateTime? ExpirationDate { get;  }

        /// <summary>
        /// Version 3.0 license upgrade will introduce feature based license.
        /// List of features enabled by the users license.
        /// </summary>
        List<ShareScanLicenseFeature> Features { get; }

        /// <summary>
        /// Owner of the license as on the license
        /// </summary>
        string Vendor { get; }
    }
}
