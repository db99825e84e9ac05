/*
 * Two handlers for the message form. Form_Load fills lblMessage from the session's send result and
 * shows this form again, and ok_Click moves on to the request's target form; both ask for a full
 * send rather than changes only.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using obleVex;

namespace WelsaRix
{
    /// <summary>
    /// Shown after the send: tells the user the new fax id or that the send failed.
    /// </summary>
    [XmlRoot("form")]
    [ComVisible(false)]
    [Serializable]
    public class InformationForm : Form
    {
        public bool Form_Load(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Label lblMessage = (Label)ControlsNode[FormConstants.lblMessage];
            // Only IsSendFaxSuccess decides the text. FaxId is shown only on success, read from
            // the session as the send left it.
            lblMessage.Text = mediator.Session.IsSendFaxSuccess
                ? string.Format("Fax sent. Fax id: {0}", mediator.Session.FaxId)
                : "The fax could not be sent.";
            responseForm = this;
            sendChangesOnly = false;
            return true;
        }

        public bool ok_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            responseForm = ((SSManagerComm)Mediator).FormsManager[curRequest.Target, true];
            sendChangesOnly = false;
            return true;
        }
    }
}
