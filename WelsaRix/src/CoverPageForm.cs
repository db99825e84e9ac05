/*
 * Two button handlers for a cover-page form. save_Click records the choice in the session's
 * CoverPage, and both handlers then return the request's target form from FormsManager, to be sent
 * in full.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using obleVex;

namespace WelsaRix
{
    /// <summary>
    /// Lets the user add a cover page: with cbCoverPage checked the first cover page in the
    /// session's list is selected, otherwise none.
    /// </summary>
    [XmlRoot("form")]
    [ComVisible(false)]
    [Serializable]
    public class CoverPageForm : Form
    {
        public bool save_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            CoverPage coverPage = mediator.Session.CoverPage;
            CheckBox cbCoverPage = (CheckBox)ControlsNode[FormConstants.cbCoverPage];
            // Checked is read through its text, so the value must read as True or False. When
            // CoverPageId is empty nothing is selected even if the box is checked, which keeps the
            // [0] lookups below in range.
            bool selected = Convert.ToBoolean(cbCoverPage.Checked.ToString()) && coverPage.CoverPageId.Count > 0;

            // Both lists are read at index 0, so CoverPageName must have an entry wherever
            // CoverPageId has one, in the same order.
            coverPage.CoverPageSelectedId = selected ? coverPage.CoverPageId[0] : 0;
            coverPage.CoverPageSelectedName = selected ? coverPage.CoverPageName[0] : string.Empty;

            responseForm = mediator.FormsManager[curRequest.Target, true];
            sendChangesOnly = false;
            return true;
        }

        public bool cancel_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            responseForm = ((SSManagerComm)Mediator).FormsManager[curRequest.Target, true];
            sendChangesOnly = false;
            return true;
        }
    }
}
