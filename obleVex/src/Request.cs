/*
 * The request element sent by the device carries the id of the control being addressed, a target
 * string and an optional embedded form. RequestManager deserializes it and merges RequestForm into
 * the stored form that has the same id.
 */
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace obleVex
{
	[System.Runtime.InteropServices.ComVisible(false)]
    [System.Serializable]
    [XmlRoot("request")]
    public class Request : FmlElementBase
    {
        #region Variables
        string _strControlId;
        string _strTarget;
        Form _reqConnForm;
        #endregion

        #region Public Accessors
        /// <summary>
		/// This is the ID of the unique control to which the server wishes to send a command.
        /// </summary>
        [XmlAttribute(AttributeName = "controlId")]
        public virtual string ControlId
        {
            get { return this._strControlId; }
            set { this._strControlId = value; }
        }

        [XmlAttribute(AttributeName = "target")]
        public string Target
        {
            get { return this._strTarget; }
            set { this._strTarget = value; }
        }

        /// <summary>
        /// Stays null when the request has no form element; LoadRequest then skips the merge.
        /// </summary>
        [XmlElement("form")]
        public Form RequestForm
        {
            get { return this._reqConnForm; }
            set { this._reqConnForm = value; }
        } 
        #endregion
    }
}
