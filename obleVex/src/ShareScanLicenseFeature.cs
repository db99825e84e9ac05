/*
 * Describes one licensed feature: nine values (name, order, type, filter, sub-feature, quantity,
 * vendor, optional expiration and license type) set by the full constructor and read through
 * public getters whose setters are internal, so only this assembly can change them after
 * construction.
 */
using System;
using System.Runtime.InteropServices;

namespace obleVex
{
    [Serializable]
    [ComVisible(false)]
    public class ShareScanLicenseFeature
    {
	    #region Constructors

        /// <summary>
        /// Leaves every string null, Order and Quantity at 0, ExpirationDate null and LicenseType
        /// at its zero value.
        /// </summary>
        public ShareScanLicenseFeature()
        {
        }
        /// <summary>
        /// Copies each argument into its backing field unchanged; no value is checked, so null
        /// strings and negative numbers are stored as given.
        /// </summary>
        public ShareScanLicenseFeature(string name, int order, string type, 
            string filter, string subFeature, int quantity, string vendor,
            DateTime? expirationDate, LicenseType licenseType)
	    {
            _name           = name;
            _order          = order;
            _type           = type;
            _filter         = filter;
            _subFeature     = subFeature;
            _quantity       = quantity;
            _vendor         = vendor;
            _expirationDate = expirationDate;
            _licenseType    = licenseType;
	    }
	    #endregion

	    #region Public Properties

	    public string Name
	    {
            get { return _name; }
            internal set { _name = value; }
	    }

	    public string Type
	    {
            get { return _type; }
            internal set { _type = value; }
	    }

	    public string Filter
	    {
            get { return _filter; }
            internal set { _filter = value; }
	    }

	    public string SubFeature
	    {
            get { return _subFeature; }
            internal set { _subFeature = value; }
        }

        public int Order
        {
            get { return _order; }
            internal set { _order = value; }
        }

        public int Quantity
        {
            get { return _quantity; }
            internal set { _quantity = value; }
        }

        public string Vendor
        {
            get { return _vendor; }
            internal set { _vendor = value; }
        }

        public DateTime ? ExpirationDate
        {
            get { return _expirationDate; }
            internal set { _expirationDate = value; }
        }

        public LicenseType LicenseType
        {
            get { return _licenseType; }
            internal set { _licenseType = value; }
        }
	    #endregion

	    #region Private Variables
        /// <summary>
        /// Backing fields for the properties above; [Serializable] runtime serialization carries
        /// these private fields directly, independent of the internal setters.
        /// </summary>
        private string       _name;
        private int          _order;
        private string       _type;
        private string       _filter;
        private string       _subFeature;
        private int          _quantity;
        private string       _vendor;
        private DateTime?     _expirationDate;
        private LicenseType  _licenseType;
	    #endregion
    }
}
