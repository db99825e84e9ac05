/*
 * Drives the main fax-entry screen, where the user enters a quick-fax recipient, subject, note and
 * priority. On load it fills the priority list, loads sender details from the database and
 * restores earlier input from Session.MainPage. The fax-options, cover-page, inbox and
 * address-book buttons copy the fields into Session.MainPage before switching forms, so the next
 * load can restore them. next_Click adds the quick-fax recipient to the session lists, merges
 * address-book selections through CompileRecipient and starts document processing only if at least
 * one fax number exists. Controls are found by fixed positions inside each panel, so the panel
 * layout must keep that order.
 */
using System;
using WelsaRix.FXAPI;
using System.Data;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Diagnostics;
using log4net;
using log4net.Config;
using obleVex;
using obleVex.Client;

namespace WelsaRix
{
    /// <summary>
    /// Serialisable form whose handlers share their state through Mediator, cast to SSManagerComm,
    /// and its Session rather than through instance fields.
    /// </summary>
    [XmlRoot("form")]
    [ComVisible(false)]
    [Serializable]
    public class MainForm : Form
    {
        /// <summary>
        /// Fax API client, rebuilt on each Form_Load from the APIUrl of the device profile's
        /// "configure" tab.
        /// </summary>
        private wfApi api;

        /// <summary>
        /// Load handler: it always returns true, and exceptions from the bind steps are only
        /// logged. If one is thrown, sendChangesOnly keeps the caller's value.
        /// </summary>
        public bool Form_Load(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Profile prof = (Profile)mediator.DeviceProfile;
            ConfigureTab configureTab = (ConfigureTab)prof.Tab["configure"];

            // The profile and configure tab are read before the try block, so a missing
            // "configure" entry or a failed cast escapes this handler instead of being logged.
            api = new WelsaRix.FXAPI.wfApi(configureTab.APIUrl);
            Form responseFm = mediator.FormsManager[curRequest.Target, true];
            bool rslt = true;
            responseForm = responseFm;
            try
            {
                // BindComboBox must run before BindMainPage, because BindMainPage sets
                // SelectedIndex on the items added here. BindSenderInfo's boolean result is not
                // checked.
                BindComboBox();
                BindSenderInfo();
                BindMainPage();
                sendChangesOnly = false;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MainForm.cs: Form_Load]Exception: {0}", ex.Message);
            }

            return rslt;
        }

        /// <summary>
        /// Returns a null response form and reports success without doing any work.
        /// </summary>
        public bool PreScan_Get(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            responseForm = null;
            sendChangesOnly = false;
            return true;
        }

        /// <summary>
        /// After a scan, the response is always the form registered as "Login".
        /// </summary>
        public bool PostScan_Get(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Form responseFm = mediator.FormsManager["Login", true];
            LoginForm form = (LoginForm)responseFm;
            responseForm = form;
            sendChangesOnly = false;
            return true;
        }

        #region extended method

        /// <summary>
        /// Rebuilds the priority list with three items whose tags are the numbers read back by
        /// SaveMainFormIntoSession and next_Click. BindMainPage maps those numbers back to the same
        /// positions.
        /// </summary>
        public void BindComboBox()
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Panel pnlFaxInfo = (Panel)ControlsNode["pnlFaxInfo"];
            // The priority combo is the third control in pnlFaxInfo; index 0 is the subject and
            // index 1 is the note.
            ComboBox ddlPriority = (ComboBox)pnlFaxInfo.ControlsInsidePanel[2];
            try
            {
                // Setting Clear before adding items keeps a repeat load from doubling the list.
                ddlPriority.Clear = BoolOptions.True;

                ddlPriority.ItemsDictionary.Add(new ListBoxItem("Low", "10"));
                ddlPriority.ItemsDictionary.Add(new ListBoxItem("Default", "50"));
                ddlPriority.ItemsDictionary.Add(new ListBoxItem("High", "70"));
                // Index 1 ("Default", tag "50") is the starting choice; BindMainPage may replace
                // it with the saved priority.
                ddlPriority.SelectedIndex = 1;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MainForm.cs: BindComboBox]Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Looks up the user named by lblUserId's text and shows the sender name and company. It
        /// stores name, company and email in the session for later steps.
        /// </summary>
        public bool BindSenderInfo()
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Label lblUserId = (Label)ControlsNode["lblUserId"];
            Panel pnlSender = (Panel)ControlsNode["pnlSenderInfo"];
            TextBox txtSenderName = (TextBox)pnlSender.ControlsInsidePanel[0];
            TextBox txtCompanyName = (TextBox)pnlSender.ControlsInsidePanel[1];

            // Starts each output as empty, so the session receives empty strings for any value the
            // lookup leaves unchanged.
            String SenderName = String.Empty;
            String SenderCompanyName = String.Empty;
            String SenderEmail = String.Empty;

            bool blnRslt = true;

            try
            {
                // The database result is returned as-is, but the fields below are assigned whether
                // or not it succeeded. If the call throws, blnRslt stays true.
                blnRslt = mediator.Database.RetrieveUserInfo(lblUserId.Text, ref SenderName, ref SenderCompanyName, ref SenderEmail);

                // Chained assignment: the same value goes to the session and then to the text box.
                txtSenderName.Text = mediator.Session.SenderName = SenderName;
                txtCompanyName.Text = mediator.Session.SenderCompany = SenderCompanyName;
                mediator.Session.Email = SenderEmail;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MainForm.cs: BindSenderInfo]Exception: {0}", ex.Message);
            }

            return blnRslt;
        }

        /// <summary>
        /// Copies the visible fields into Session.MainPage so BindMainPage can restore them when
        /// this form loads again. Fields copied before an exception keep their new values.
        /// </summary>
        private void SaveMainFormIntoSession()
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Panel pnlQuickFax = (Panel)ControlsNode["pnlQuickFax"];
            Panel pnlFaxInfo = (Panel)ControlsNode["pnlFaxInfo"];
            Panel pnlSenderInfo = (Panel)ControlsNode["pnlSenderInfo"];
            Panel pnlRecipient = (Panel)ControlsNode["pnlRecipientInfo"];

            try
            {
                mediator.Session.MainPage.strFaxNo = ((TextBox)pnlQuickFax.ControlsInsidePanel[0]).Text.Trim();
                // Checked holds a BoolOptions value, so it is turned into its name ("True" or
                // "False") and parsed into a bool.
                mediator.Session.MainPage.bIsRawFax = Convert.ToBoolean(((CheckBox)pnlQuickFax.ControlsInsidePanel[1]).Checked.ToString());

                mediator.Session.MainPage.strRecipientName = ((TextBox)pnlRecipient.ControlsInsidePanel[0]).Text.Trim();
                mediator.Session.MainPage.strRecipientCompany = ((TextBox)pnlRecipient.ControlsInsidePanel[1]).Text.Trim();

                mediator.Session.MainPage.strSubject = ((TextBox)pnlFaxInfo.ControlsInsidePanel[0]).Text.Trim();
                mediator.Session.MainPage.strNote = ((TextBox)pnlFaxInfo.ControlsInsidePanel[1]).Text.Trim();
                // The selected tag is converted to a 16-bit number, e.g. "70" becomes 70, which
                // BindMainPage's switch recognises.
                mediator.Session.MainPage.intPriority = Convert.ToInt16(((ComboBox)pnlFaxInfo.ControlsInsidePanel[2]).SelectedTag);
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MainForm.cs: SaveMainFormIntoSession]Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Reverse of SaveMainFormIntoSession: writes the session's saved values back into the same
        /// panel positions.
        /// </summary>
        private void BindMainPage()
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Panel pnlQuickFax = (Panel)ControlsNode["pnlQuickFax"];
            Panel pnlFaxInfo = (Panel)ControlsNode["pnlFaxInfo"];
            Panel pnlSenderInfo = (Panel)ControlsNode["pnlSenderInfo"];
            Panel pnlRecipient = (Panel)ControlsNode["pnlRecipientInfo"];

            int intIndex = 0;

            try
            {
                ((TextBox)pnlQuickFax.ControlsInsidePanel[0]).Text = mediator.Session.MainPage.strFaxNo;

                // The bool is turned back into BoolOptions for the check box.
                if (mediator.Session.MainPage.bIsRawFax)
                    ((CheckBox)pnlQuickFax.ControlsInsidePanel[1]).Checked = BoolOptions.True;
                else
                    ((CheckBox)pnlQuickFax.ControlsInsidePanel[1]).Checked = BoolOptions.False;

                ((TextBox)pnlRecipient.ControlsInsidePanel[0]).Text = mediator.Session.MainPage.strRecipientName;
                ((TextBox)pnlRecipient.ControlsInsidePanel[1]).Text = mediator.Session.MainPage.strRecipientCompany;

                ((TextBox)pnlFaxInfo.ControlsInsidePanel[0]).Text = mediator.Session.MainPage.strSubject;
                ((TextBox)pnlFaxInfo.ControlsInsidePanel[1]).Text = mediator.Session.MainPage.strNote;

                // Maps the stored priority to a list position: 10 → 0, 50 → 1, 70 → 2. Any other
                // value leaves intIndex at 0, which selects "Low".
                switch (mediator.Session.MainPage.intPriority)
                {
                    case 10:
                        intIndex = 0;
                        break;
                    case 50:
                        intIndex = 1;
                        break;
                    case 70:
                        intIndex = 2;
                        break;
                }
                ((ComboBox)pnlFaxInfo.ControlsInsidePanel[2]).SelectedIndex = intIndex;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MainForm.cs: BindMainPage]Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Appends the recipients chosen from both address books to the session's four parallel
        /// lists. Entries already there, such as the quick-fax one from next_Click, are kept.
        /// Returns false only when the fax-number list ends up empty.
        /// </summary>
        private bool CompileRecipient()
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            bool rslt = true;
            mediator.log.Debug("[MainForm.cs: CompileRecipient]Start");

            try
            {
                //from internal ab
                foreach (DataRow drd in mediator.Session.clsSelectedWelsaRixAB.dtAddressBook.Rows)
                {
                    // Each row adds one entry to each of the four lists, in the same order, so
                    // position i in every list describes the same recipient.
                    mediator.Session.RecipientName.Add(drd["DisplayName"].ToString());
                    mediator.Session.RecipientCompany.Add(drd["CompanyName"].ToString());
                    mediator.Session.RecipientFaxNo.Add(drd["Address"].ToString());
                    mediator.Session.IsRawFax.Add(Convert.ToBoolean(drd["IsRaw"]));
                }

                //from external ab
                foreach (DataRow drd in mediator.Session.clsSelectedExchangeAB.dtAddressBook.Rows)
                {
                    mediator.Session.RecipientName.Add(drd["DisplayName"].ToString());
                    mediator.Session.RecipientCompany.Add(drd["CompanyName"].ToString());
                    mediator.Session.RecipientFaxNo.Add(drd["Address"].ToString());
                    mediator.Session.IsRawFax.Add(Convert.ToBoolean(drd["IsRaw"]));                
                }

                mediator.log.DebugFormat("[MainForm.cs: CompileRecipient]Total Recipient: {0}", mediator.Session.RecipientFaxNo.Count);

                // The count includes the quick-fax entry, so a typed number alone is enough to
                // proceed.
                if (mediator.Session.RecipientFaxNo.Count == 0)
                    rslt = false;
            }
            catch (Exception ex)
            {
                // After an exception rslt stays true, so the caller goes on with whatever
                // recipients were added before the failure.
                mediator.log.ErrorFormat("[MainForm.cs: CompileRecipient]Exception: {0}", ex.Message);
            }
            finally
            {
                mediator.log.Debug("[MainForm.cs: CompileRecipient]End");
            }
            return rslt;
        }

        /// <summary>
        /// Collects the fax details and recipients into the session and, if any fax number exists,
        /// starts internal document processing and moves to the "Information" form. Otherwise it
        /// sets LastError and returns this form with false.
        /// </summary>
        public bool next_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            // The "Information" form is fetched before validation but is only used as the response
            // when recipients exist.
            Form rslt = mediator.FormsManager["Information", true];

            Panel pnlQuickFax = (Panel)ControlsNode["pnlQuickFax"];
            Panel pnlFaxInfo = (Panel)ControlsNode["pnlFaxInfo"];
            Panel pnlSenderInfo = (Panel)ControlsNode["pnlSenderInfo"];
            Panel pnlRecipient = (Panel)ControlsNode["pnlRecipientInfo"];
            
            bool retVal = true;
            // If an exception is thrown below, responseForm stays null and the method still
            // returns true.
            responseForm = null;
            mediator.log.Debug("[MainForm.cs: next_Click]Start");

            try
            {
                // A quick-fax recipient is added only when a fax number was typed. The recipient
                // name and company are then taken from the recipient panel for that same entry.
                if (((TextBox)pnlQuickFax.ControlsInsidePanel[0]).Text.Trim() != "")
                {
                    mediator.Session.RecipientFaxNo.Add(((TextBox)pnlQuickFax.ControlsInsidePanel[0]).Text.Trim());
                    mediator.Session.IsRawFax.Add(Convert.ToBoolean(((CheckBox)pnlQuickFax.ControlsInsidePanel[1]).Checked.ToString()));
                    mediator.Session.RecipientName.Add(((TextBox)pnlRecipient.ControlsInsidePanel[0]).Text.Trim());
                    mediator.Session.RecipientCompany.Add(((TextBox)pnlRecipient.ControlsInsidePanel[1]).Text.Trim());
                }

                mediator.Session.Subject = ((TextBox)pnlFaxInfo.ControlsInsidePanel[0]).Text.Trim();
                mediator.Session.Note = ((TextBox)pnlFaxInfo.ControlsInsidePanel[1]).Text.Trim();
                // Subject, note and priority are written straight to the session here rather than
                // to MainPage, which holds only the saved input.
                mediator.Session.Priority = Convert.ToInt16(((ComboBox)pnlFaxInfo.ControlsInsidePanel[2]).SelectedTag);

                if (CompileRecipient())
                {
                    // Processing is started with this form as its source before the response
                    // switches to "Information".
                    mediator.FinalDocumentProcess.BeginProcessing(this, DocumentProcessType.INTERNALPROCESSING);
                    responseForm = rslt;
                    retVal = true;
                }
                else
                {
                    mediator.LastError = "Please insert recipient fax no or select from address book.";
                    retVal = false;
                    responseForm = this;
                }
                sendChangesOnly = false;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MainForm.cs: next_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                mediator.log.Debug("[MainForm.cs: next_Click]End");
            }
            return retVal;
        }

        /// <summary>
        /// Saves the current input to the session, then shows the form named by the request target.
        /// It always returns true.
        /// </summary>
        public bool btnFaxOptions_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Form rslt = mediator.FormsManager[curRequest.Target, true];
            responseForm = rslt;

            mediator.log.Debug("[MainForm.cs: btnFaxOptions_Click]Start");

            try
            {
                SaveMainFormIntoSession();
                sendChangesOnly = false;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MainForm.cs: btnFaxOptions_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                mediator.log.Debug("[MainForm.cs: btnFaxOptions_Click]End");
            }

            return true;
        }

        /// <summary>
        /// Same pattern as btnFaxOptions_Click: save the input, then go to the request target.
        /// </summary>
        public bool btnCoverPage_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Form rslt = mediator.FormsManager[curRequest.Target, true];
            responseForm = rslt;

            mediator.log.Debug("[MainForm.cs: btnCoverPage_Click]Start");

            try
            {
                SaveMainFormIntoSession();
                sendChangesOnly = false;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MainForm.cs: btnCoverPage_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                mediator.log.Debug("[MainForm.cs: btnCoverPage_Click]End");
            }

            return true;
        }

        /// <summary>
        /// Same save-then-navigate pattern, so the input survives a visit to the inbox.
        /// </summary>
        public bool btnInbox_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Form rslt = mediator.FormsManager[curRequest.Target, true];
            responseForm = rslt;

            mediator.log.Debug("[MainForm.cs: btnInbox_Click]Start");

            try
            {
                SaveMainFormIntoSession();
                sendChangesOnly = false;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MainForm.cs: btnInbox_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                mediator.log.Debug("[MainForm.cs: btnInbox_Click]End");
            }

            return true;
        }

        /// <summary>
        /// Saves the input before opening the address book. Recipients picked there are later
        /// merged by CompileRecipient.
        /// </summary>
        public bool btnAddressBook_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            // This call sits outside the try block, unlike in the other button handlers, so an
            // exception it lets out is not logged here.
            SaveMainFormIntoSession();
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Form rslt = mediator.FormsManager[curRequest.Target, true];
            responseForm = rslt;

            mediator.log.Debug("[MainForm.cs: btnAddressBook_Click]Start");

            try
            {
                sendChangesOnly = false;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[MainForm.cs: btnAddressBook_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                mediator.log.Debug("[MainForm.cs: btnAddressBook_Click]End");
            }

            return true;
        }
        #endregion extended method
    }
}
