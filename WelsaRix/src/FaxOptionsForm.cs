/*
 * Collects the fax options a user enters on the device and sends the scanned document as a fax
 * through a web service. FaxOptionsForm.save_Click copies the panel's text boxes and check boxes
 * into mediator.Session, and DocumentProcess reads those values when a job runs; cancel_Click
 * leaves the session as it is. When the device delivers a document, ProcessDocument runs
 * PrepareTag, PrepareDocument, logFaxDetails and SendFax in that order. Each step reads and fills
 * session lists, and SendFax turns them into arrays for one SendMessage call. The job's outcome is
 * kept in Session.IsSendFaxSuccess and Session.FaxId, not in the return value.
 */
using System;
using System.Linq;
using obleVex;

namespace WelsaRix
{
    /// <summary>
    /// Device form for the fax options (schedule, tracking, billing and notification).
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlRoot("form")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FaxOptionsForm : obleVex.Form
    {
        /// <summary>
        /// Actions when Save button is clicked.
        /// </summary>
        public bool save_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            // Session holds the state shared with DocumentProcess, which reads these values when
            // the device delivers the scanned document.
            SSManagerComm mediator = (SSManagerComm)Mediator;
            // The next form is looked up from the request's Target and is returned whether or not
            // the save below succeeds.
            Form newForm = mediator.FormsManager[curRequest.Target, true];

            Panel pnlFaxOptions = (Panel)ControlsNode["pnlFaxOptions"];
            responseForm = newForm;

            mediator.log.Debug("[FaxOptionsForm.cs: save_Click]Start");

            try
            {
                // The panel's controls are read by position: 0 to 3 are text boxes and 4 and 5 are
                // check boxes, so a reordered panel makes a cast throw. Fields are stored one by
                // one, so a throw part way leaves the earlier ones saved and the later ones at
                // their old values. Text is trimmed, so a blank entry becomes an empty string,
                // which PrepareTag and PrepareDocument test for.
                mediator.Session.ScheduleDate = ((TextBox)pnlFaxOptions.ControlsInsidePanel[0]).Text.Trim();
                mediator.Session.TrackingInfo = ((TextBox)pnlFaxOptions.ControlsInsidePanel[1]).Text.Trim();
                mediator.Session.BillingCode = ((TextBox)pnlFaxOptions.ControlsInsidePanel[2]).Text.Trim();
                mediator.Session.NotifyEmail = ((TextBox)pnlFaxOptions.ControlsInsidePanel[3]).Text.Trim();
                // Checked is turned into "True" or "False" and parsed back, so the session gets
                // the same bool the check box holds.
                mediator.Session.NotifyOnSuccess = Convert.ToBoolean(((CheckBox)pnlFaxOptions.ControlsInsidePanel[4]).Checked.ToString());
                mediator.Session.NotifyOnFailed = Convert.ToBoolean(((CheckBox)pnlFaxOptions.ControlsInsidePanel[5]).Checked.ToString());

                // Reached only when every value was stored; after an exception the caller's value
                // is kept.
                sendChangesOnly = false;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[FaxOptionsForm.cs: save_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                mediator.log.Debug("[FaxOptionsForm.cs: save_Click]End");
            }

            // Errors are only logged, so the user always moves on to the target form.
            return true;
        }

        /// <summary>
        /// Actions when Cancel button is clicked.
        /// </summary>
        public bool cancel_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            // Nothing is written to the session, so the values from the last save stay in effect
            // for the next fax job.
            SSManagerComm mediator = (SSManagerComm)Mediator;
            Form newForm = mediator.FormsManager[curRequest.Target, true];

            responseForm = newForm;

            try
            {
                sendChangesOnly = false;
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[FaxOptionsForm.cs: cancel_Click]Exception: {0}", ex.Message);
            }
            return true;
        }
    }

    /// <summary>
    /// Sends the scanned document as a fax.
    /// </summary>
    class DocumentProcess : FinalDocumentProcess
    {
        /// <summary>
        /// All setup is done by the base class; every method below reaches the session through
        /// ManagerComm cast to SSManagerComm.
        /// </summary>
        public DocumentProcess(ShareScanManagerComm parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Called by the SDK when the device has produced a document. Prepares the
        /// tracking tags and documents, logs the fax details and sends the fax.
        /// </summary>
        public override bool ProcessDocument(string documentName, Form infoForm, DocumentProcessType docProcessType)
        {
            SSManagerComm mediator = (SSManagerComm)ManagerComm;
            // isSuccess is never changed, so true is returned even when preparing or sending
            // fails; the outcome is found only in Session.IsSendFaxSuccess and FaxId.
            bool isSuccess = true;
            // Reset per job, so a job that sends nothing does not show the previous job's fax.
            mediator.Session.IsSendFaxSuccess = false;

            try
            {
                // The order matters: the tracking lists are filled before they are logged and
                // sent, and PrepareDocument clears and refills the document and per-recipient
                // lists before logFaxDetails reads them. PrepareDocument rethrows its errors, so a
                // missing file skips logging and sending and lands in the catch below. PrepareTag
                // and logFaxDetails log their own errors and let the job go on.
                PrepareTag();
                PrepareDocument(documentName);
                logFaxDetails();
                SendFax();
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[DocumentProcess.cs: ProcessDocument]Exception: {0}", ex.Message);
            }

            return isSuccess;
        }

        /// <summary>
        /// Prepare tag for document process.
        /// </summary>
        private void PrepareTag()
        {
            SSManagerComm mediator = (SSManagerComm)ManagerComm;

            try
            {
                // The typed tracking text is appended as one entry with an empty key.
                // RemovePriorDocument does not clear these two lists, so this pair is added after
                // any entries already there.
                if (mediator.Session.TrackingInfo != string.Empty)
                {
                    mediator.Session.TrackingKey.Add("");       //-- Key name is set to empty
                    mediator.Session.TrackingValue.Add(mediator.Session.TrackingInfo);
                }

                // Makes sure each list holds at least one entry before SendFax calls ToArray.
                // Example: TrackingInfo "abc" with both lists empty gives keys [""] and values
                // ["abc"]; blank TrackingInfo gives [""] and [""].
                if (mediator.Session.TrackingKey.Count == 0)
                {
                    mediator.Session.TrackingKey.Add("");       //-- Key name is set to empty
                }

                if (mediator.Session.TrackingValue.Count == 0)
                {
                    mediator.Session.TrackingValue.Add("");     //-- Value is set to empty
                }
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[DocumentProcess.cs: PrepareTag]Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Prepare document for document process.
        /// </summary>
        private void PrepareDocument(string documentName)
        {
            SSManagerComm mediator = (SSManagerComm)ManagerComm;
            // buffer_cp is never assigned, so a cover page entry goes out with null bytes, which
            // logFaxDetails reports as length 0.
            byte[] buffer = null;
            byte[] buffer_cp = null;

            try
            {
                // The file is read before any session list is cleared. If the read fails, the
                // error goes on to ProcessDocument, so nothing is sent.
                buffer = GetBytesFromFile(documentName);

                //-- To ensure that only 1 fax document byte is sent
                RemovePriorDocument();

                //-- Add cover page if selected
                if (mediator.Session.CoverPage.CoverPageSelectedId != 0)
                {
                    // The cover page is added first, so it comes before the scanned document in
                    // every document list; the four lists stay parallel, with one entry per
                    // document.
                    mediator.Session.DocumentName.Add(mediator.Session.CoverPage.CoverPageSelectedName);
                    mediator.Session.DocumentPath.Add(string.Empty);                // Optional
                    mediator.Session.DocumentBytes.Add(buffer_cp);                  // byte[]
                    mediator.Session.IsMergeDocument.Add(true);
                }

                // Example: with a cover page selected the lists end up as names [cover name,
                // documentName], paths ["", ""], bytes [null, buffer] and merge flags [true,
                // false]; without one, each list holds only the scanned document.
                mediator.Session.DocumentName.Add(documentName);
                mediator.Session.DocumentPath.Add(string.Empty);                    // Optional
                mediator.Session.DocumentBytes.Add(buffer);                         // byte[]
                mediator.Session.IsMergeDocument.Add(false);

                // One entry per recipient is added to each of the three notify lists, so they have
                // the same length as RecipientFaxNo; the recipient lists themselves are not
                // changed here.
                for (int i = 0; i < mediator.Session.RecipientFaxNo.Count; i++)
                {
                    //-- Notify on success and fail - Refer to GUI settings
                    mediator.Session.NotifyRecipientOnSendFail.Add(mediator.Session.NotifyOnFailed);
                    mediator.Session.NotifyRecipientOnSendSuccess.Add(mediator.Session.NotifyOnSuccess);

                    //-- Add notification email address
                    if (mediator.Session.NotifyEmail.Trim() != string.Empty)
                    {
                        // A typed notify address takes precedence; when it is blank the session's
                        // Email is used. Example: two recipients and a blank NotifyEmail add
                        // Session.Email twice.
                        mediator.Session.RecipientNotifyAdd.Add(mediator.Session.NotifyEmail);
                    }
                    else
                    {
                        mediator.Session.RecipientNotifyAdd.Add(mediator.Session.Email);
                    }
                }
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[DocumentProcess.cs: PrepareDocument]Exception: {0}", ex.Message);
                // Rethrown so ProcessDocument stops before logging and sending.
                throw;
            }
        }

        /// <summary>
        /// Remove Prior document.
        /// </summary>
        private void RemovePriorDocument()
        {
            SSManagerComm mediator = (SSManagerComm)ManagerComm;

            try
            {
                // Only the document lists and per-recipient notify lists are cleared; tracking and
                // recipient lists are left as they are, and PrepareDocument then rebuilds the
                // cleared ones.
                mediator.Session.DocumentName.Clear();
                mediator.Session.DocumentPath.Clear();
                mediator.Session.DocumentBytes.Clear();
                mediator.Session.IsMergeDocument.Clear();

                mediator.Session.NotifyRecipientOnSendFail.Clear();
                mediator.Session.NotifyRecipientOnSendSuccess.Clear();
                mediator.Session.RecipientNotifyAdd.Clear();
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[DocumentProcess.cs: RemovePriorDocument]Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Call Fax Suite Web Service API to send the MFP scan document.
        /// </summary>
        private void SendFax()
        {
            SSManagerComm mediator = (SSManagerComm)ManagerComm;
            // The API address comes from the configure tab of the device profile. These lines and
            // the client construction run outside the try below, so a failure here goes up to the
            // catch in ProcessDocument.
            Profile profile = ((Profile)mediator.DeviceProfile);
            ConfigureTab configureTab = (ConfigureTab)profile.Tab["configure"];

            //-- Web Service API location
            FXAPI.wfApi faxApi = new FXAPI.wfApi(configureTab.APIUrl);
            string results = string.Empty;
            long lFaxId = 0;

            try
            {
                // Every session list is passed as its own array in one call. PrepareDocument keeps
                // the per-recipient lists the same length as RecipientFaxNo and the document lists
                // the same length as each other. UserId goes through Convert.ToInt64, so a
                // non-numeric id throws and is logged below without sending.
                results = faxApi.SendMessage(Convert.ToInt64(mediator.Session.UserId), mediator.Session.SenderName, mediator.Session.SenderCompany,
                                              mediator.Session.Subject, mediator.Session.Note, mediator.Session.BillingCode,
                                              mediator.Session.ScheduleDate, mediator.Session.Priority, mediator.Session.OnHold,
                                              mediator.Session.NotifyOnSuccess, mediator.Session.NotifyOnFailed,
                                              mediator.Session.TrackingKey.ToArray(), mediator.Session.TrackingValue.ToArray(),
                                              mediator.Session.RecipientName.ToArray(), mediator.Session.RecipientCompany.ToArray(),
                                              mediator.Session.RecipientFaxNo.ToArray(), mediator.Session.IsRawFax.ToArray(),
                                              mediator.Session.RecipientNotifyAdd.ToArray(), mediator.Session.NotifyRecipientOnSendFail.ToArray(),
                                              mediator.Session.NotifyRecipientOnSendSuccess.ToArray(), mediator.Session.DocumentName.ToArray(),
                                              mediator.Session.DocumentPath.ToArray(), mediator.Session.DocumentBytes.ToArray(),
                                              mediator.Session.IsMergeDocument.ToArray());

                // Success is judged only by whether the reply parses as a 64-bit integer. A reply
                // of "1234" sets IsSendFaxSuccess and FaxId 1234; any other text leaves the false
                // set in ProcessDocument and shows up only in the log line below.
                if (Int64.TryParse(results, out lFaxId))
                {
                    mediator.Session.IsSendFaxSuccess = true;
                    mediator.Session.FaxId = lFaxId;
                }

                mediator.log.DebugFormat("[DocumentProcess.cs: SendFax]Results: {0}", results);
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[DocumentProcess.cs: SendFax]Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Log fax details before submission.
        /// This is to check parameter value to be submitted before sending.
        /// </summary>
        private void logFaxDetails()
        {
            SSManagerComm mediator = (SSManagerComm)ManagerComm;
            // Runs after PrepareDocument, so the logged lists are the ones SendFax sends. Each
            // list element is logged through ToString, so a null entry throws and the catch ends
            // logging for the remaining lists; the send still goes ahead.
            mediator.log.Debug("[DocumentProcess.cs: logFaxDetails]Start");
            try
            {
                mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]UserId: {0}", mediator.Session.UserId);
                mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]SenderName: {0}", mediator.Session.SenderName);
                mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]SenderCompany: {0}", mediator.Session.SenderCompany);
                mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]Subject: {0}", mediator.Session.Subject);
                mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]Note: {0}", mediator.Session.Note);
                mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]BillingCode: {0}", mediator.Session.BillingCode);
                mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]ScheduleDate: {0}", mediator.Session.ScheduleDate);
                mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]Priority: {0}", mediator.Session.Priority);
                mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]OnHold: {0}", mediator.Session.OnHold);
                mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]NotifyOnSuccess: {0}", mediator.Session.NotifyOnSuccess);
                mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]NotifyOnFailed: {0}", mediator.Session.NotifyOnFailed);

                for (int i = 0; i < mediator.Session.TrackingKey.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]TrackingKey: {0}", mediator.Session.TrackingKey[i].ToString());
                }

                for (int i = 0; i < mediator.Session.TrackingValue.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]TrackingValue: {0}", mediator.Session.TrackingValue[i].ToString());
                }

                for (int i = 0; i < mediator.Session.RecipientName.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]RecipientName: {0}", mediator.Session.RecipientName[i].ToString());
                }

                for (int i = 0; i < mediator.Session.RecipientCompany.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]RecipientCompany: {0}", mediator.Session.RecipientCompany[i].ToString());
                }

                for (int i = 0; i < mediator.Session.RecipientFaxNo.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]RecipientFaxNo: {0}", mediator.Session.RecipientFaxNo[i].ToString());
                }

                for (int i = 0; i < mediator.Session.IsRawFax.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]IsRawFax: {0}", mediator.Session.IsRawFax[i].ToString());
                }

                for (int i = 0; i < mediator.Session.RecipientNotifyAdd.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]RecipientNotifyAdd: {0}", mediator.Session.RecipientNotifyAdd[i].ToString());
                }

                for (int i = 0; i < mediator.Session.NotifyRecipientOnSendFail.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]NotifyRecipientOnSendFail: {0}", mediator.Session.NotifyRecipientOnSendFail[i].ToString());
                }

                for (int i = 0; i < mediator.Session.NotifyRecipientOnSendSuccess.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]NotifyRecipientOnSendSuccess: {0}", mediator.Session.NotifyRecipientOnSendSuccess[i].ToString());
                }

                for (int i = 0; i < mediator.Session.DocumentName.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]DocumentName: {0}", mediator.Session.DocumentName[i].ToString());
                }

                for (int i = 0; i < mediator.Session.DocumentPath.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]DocumentPath: {0}", mediator.Session.DocumentPath[i].ToString());
                }
                
                for (int i = 0; i < mediator.Session.DocumentBytes.ToArray().Length; i++)
                {
                    // DocumentBytes is the only list with a null check: a missing array, as for a
                    // cover page, is logged as 0, and any other entry is logged by its byte
                    // length.
                    if (mediator.Session.DocumentBytes[i] == null)
                    {
                        mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]DocumentBytes: {0}", 0);
                    }
                    else
                    {
                        mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]DocumentBytes: {0}", ((byte[])mediator.Session.DocumentBytes[i]).Length);
                    }
                }

                for (int i = 0; i < mediator.Session.IsMergeDocument.ToArray().Length; i++)
                {
                    mediator.log.DebugFormat("[DocumentProcess.cs: logFaxDetails]IsMergeDocument: {0}", mediator.Session.IsMergeDocument[i].ToString());
                }
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[DocumentProcess.cs: logFaxDetails]Exception: {0}", ex.Message);
            }
            finally
            {
                mediator.log.Debug("[DocumentProcess.cs: logFaxDetails]End");
            }
        }

        /// <summary>
        /// Convert document to bytes.
        /// </summary>
        private byte[] GetBytesFromFile(string fullFilePath)
        {
            SSManagerComm mediator = (SSManagerComm)ManagerComm;
            // The file is opened outside the try, so a missing or locked file throws to
            // PrepareDocument, which rethrows and stops the job.
            System.IO.FileStream fs = System.IO.File.OpenRead(fullFilePath);
            // The array is sized from the file length. A read error inside the try is only logged,
            // and the array is returned anyway, holding zeros where nothing was read.
            byte[] bytes = new byte[fs.Length];

            try
            {
                fs.Read(bytes, 0, System.Convert.ToInt32(fs.Length));
                fs.Close();
            }
            catch (Exception ex)
            {
                mediator.log.ErrorFormat("[DocumentProcess.cs: GetBytesFromFile]Exception: {0}", ex.Message);
            }
            finally
            {
                // Closes the stream also when Read throws; closing a FileStream that is already
                // closed has no effect.
                fs.Close();
            }

            return bytes;
        }
    }
}
