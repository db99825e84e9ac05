/*
 * Root response element returned to the device, holding one form element. When ResponseForm is
 * null, XmlSerializer leaves the form element out entirely.
 */
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace obleVex
{
	[System.Runtime.InteropServices.ComVisible(false)]
    [System.Serializable]
    [XmlRoot("response")]
    public class Response
    {
        #region Private Members
        Form _responseConnForm;
        #endregion

        #region Public Accessors
        [XmlElement("form")]
        public Form ResponseForm
        {
            get { return this._responseConnForm; }
            set { this._responseConnForm = value; }
        }
        #endregion
    }
}
