/*
 * Holds one license's type, optional expiration date, feature list and vendor, set only by the
 * constructor and read through virtual getters; DaysLeft and IsExpired compare that date with the
 * local clock.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using obleVex;

namespace obleVex
{
    [Serializable]
    [ComVisible(false)]
    public class License : ILicense
    {
        private LicenseType _licenseType;
        private Nullable<DateTime> _expirationDate;
        private List<ShareScanLicenseFeature> _features;
        private string              _vendor;

        public License()
        {
        }

        public License(LicenseType licenseType, Nullable<DateTime> expirationDate, List<ShareScanLicenseFeature> features, string vendor)
        {
            _licenseType = licenseType;
            _expirationDate = expirationDate;
            _features = features;
            _vendor = vendor;
        }

        #region ILicence Members

        public virtual LicenseType LicenseType
        {
            get { return _licenseType; }
        }

        public virtual Nullable<DateTime> ExpirationDate
        {
            get { return _expirationDate; }
        }

        public virtual List<ShareScanLicenseFeature> Features
        {
            get { return _features; }
        }

        public virtual string Vendor
        {
            get { return _vendor; }
        }


	    /// <summary>
	    /// Whole days left, truncated toward zero by TimeSpan.Days: 2 days 5 hours left gives 2,
	    /// and 10 hours past expiry gives 0; with no date it returns -1, a value that an expiry one
	    /// to two days past also produces.
	    /// </summary>
	    public int DaysLeft {
		    get {
                if (ExpirationDate == null)
			        return -1;
                else
                    return ((TimeSpan)(ExpirationDate - DateTime.Now)).Days;
		    }
	    }
        #endregion

        /// <summary>
        /// True from the exact expiration instant onward; false when no expiration date is set.
        /// </summary>
        public bool IsExpired()
        {
            if (this.ExpirationDate != null)
            {
                if (DateTime.Now >= this.ExpirationDate)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        public Nullable<DateTime> LastShowTime { get; set; }

        public bool ShowedThisSession { get; set; }
    }
}
