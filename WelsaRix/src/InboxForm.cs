/*
 * Builds an inbox screen listing messages from lists kept on the mediator's session. Form_Load
 * clears the search box and selects the full list (type 0), asks the database layer for the user's
 * messages, then draws a header row and one row of controls for each table row of the list
 * GetCurrentMessageList picks. The search button filters the full list into the session's filter
 * list, removes the drawn grid and redraws it from the filtered list. Clicking a message number
 * stores that message's id on the session and answers with the MessageDetails form. Grid controls
 * are found by string ids with a row-index suffix, so drawing and clearing must use the same
 * names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using obleVex;
using System.Data;

namespace WelsaRix
{
    /// <summary>
    /// Serialized to XML with the root element name "form".
    /// </summary>
    [Serializable(), XmlRoot("form"), ComVisible(false)]
    public class InboxForm : Form
    {
        /// <summary>
        /// Returns false without drawing anything when GetMessageList fails. Any exception is only
        /// logged, so the result stays true even if drawing stopped partway through.
        /// </summary>
        public bool Form_Load(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediatorObject = ((SSManagerComm)Mediator);
            bool status = true;
            responseForm = this;

            try
            {
                ClearTxtSearch();
                // Type 0 makes GetCurrentMessageList return Session.clsMessageList, so a reload
                // drops any earlier search filter.
                mediatorObject.Session.TypeMessageList = 0; // Current MessageList
                status = GetMessageList();
                // On this early return no controls are added and sendChangesOnly keeps the value
                // the caller passed.
                if (status == false) return status;
                GenerateTopBar();
                GenerateInboxRow();
                sendChangesOnly = false;
                this.Refresh = BoolOptions.Invalid;
            }
            catch (Exception ex)
            {
                mediatorObject.log.ErrorFormat("[InboxForm.cs: Form_Load]Exception: {0}", ex.Message);
            }
            return status;
        }
        /// <summary>
        /// Returns the database call's result, or false if it throws. The exception is only logged.
        /// </summary>
        public bool GetMessageList()
        {
            SSManagerComm mediatorObject = ((SSManagerComm)Mediator);
            bool status = true;

            try
            {
                status = mediatorObject.Database.GetMessageList(mediatorObject.Session.UserId);
            }
            catch (Exception ex)
            {
                mediatorObject.log.ErrorFormat("[InboxForm.cs: GetMessageList]Exception: {0}", ex.Message);
                status = false;
            }
            return status;
        }
        /// <summary>
        /// Adds five fixed column headings and a separator line under them. ClearGridControl
        /// removes these same ids by name, so any id changed here must be changed there too.
        /// </summary>
        public void GenerateTopBar()
        {
            SSManagerComm MediatorObject = ((SSManagerComm)Mediator);

            // Y of the heading row. The data rows in GenerateInboxRow start at 140, just below the
            // line drawn at Y 132.
            int offset = 105;
            int listColHeight = 25;

            int lblDateOffsetX = 80;
            int lblDateWidth = 50;
            int lblMsgNoOffsetX = 195;
            int lblMsgNoWidth = 100;
            int lblSenderOffsetX = 310;
            int lblSenderWidth = 50;
            int lblPagesOffsetX = 400;
            int lblPagesWidth = 50;
            int lblStatusOffsetX = 470;
            int lblStatusWidth = 50;

            try
            {
                #region List Column

                #region DateList
                Label lblDate = new Label();
                lblDate.Id = "lblDate";
                lblDate.Height = listColHeight;
                lblDate.Width = lblDateWidth;
                lblDate.X = lblDateOffsetX;
                lblDate.Y = offset;
                lblDate.Text = "Date";
                ControlsNode.Add(lblDate);
                #endregion

                #region MsgNoList
                Label lblMsgNo = new Label();
                lblMsgNo.Id = "lblMsgNo";
                lblMsgNo.Height = listColHeight;
                lblMsgNo.Width = lblMsgNoWidth;
                lblMsgNo.X = lblMsgNoOffsetX;
                lblMsgNo.Y = offset;
                lblMsgNo.Text = "Message No";
                ControlsNode.Add(lblMsgNo);
                #endregion

                #region SenderList
                Label lblSender = new Label();
                lblSender.Id = "lblSender";
                lblSender.Height = listColHeight;
                lblSender.Width = lblSenderWidth;
                lblSender.X = lblSenderOffsetX;
                lblSender.Y = offset;
                lblSender.Text = "From";
                ControlsNode.Add(lblSender);
                #endregion

                #region PagesList
                Label lblPages = new Label();
                lblPages.Id = "lblPages";
                lblPages.Height = listColHeight;
                lblPages.Width = lblPagesWidth;
                lblPages.X = lblPagesOffsetX;
                lblPages.Y = offset;
                lblPages.Text = "Pages";
                ControlsNode.Add(lblPages);
                #endregion

                #region StatusList
                Label lblStatus = new Label();
                lblStatus.Id = "lblStatus";
                lblStatus.Height = listColHeight;
                lblStatus.Width = lblStatusWidth;
                lblStatus.X = lblStatusOffsetX;
                lblStatus.Y = offset;
                lblStatus.Text = "Status";
                ControlsNode.Add(lblStatus);
                #endregion



                #endregion

                #region Line
                // The line runs from X 40 to 40 + 530 = 570, which is where the widest row ends:
                // the status label at 460 plus width 110.
                Line line = new Line();
                line.Id = "Line";
                line.Height = 2;
                line.Width = 530;
                line.X = 40;
                line.Y = 132;
                ControlsNode.Add(line);
                #endregion
            }
            catch (Exception ex)
            {
                MediatorObject.log.ErrorFormat("[InboxForm.cs: GenerateTopBar]Exception: {0}", ex.Message);
            }
        }
        /// <summary>
        /// Adds five controls for each row i of the current list, at Y = 140 + 35 * i, so row 2
        /// sits at 210. Each id gets the row index as a suffix, for example "btnMsgNo2". If a row
        /// throws, such as a Date that cannot convert, the remaining rows are skipped and the rows
        /// already added stay.
        /// </summary>
        public void GenerateInboxRow()
        {
            SSManagerComm MediatorObject = ((SSManagerComm)Mediator);

            // Picks the full list or the filtered list according to Session.TypeMessageList, which
            // callers set before this runs.
            clsMessageList clsMessageList = GetCurrentMessageList();

            int offset = 140;
            int rowSpacing = 35;
            int listRowHeight = 25;

            int lblDateOffsetX = 40;
            int lblDateWidth = 150;

            int btnMsgNoOffsetX = 220;
            int btnMsgNoWidth = 65;

            int lblSenderOffsetX = 300;
            int lblSenderWidth = 100;

            int lblPagesOffsetX = 410;
            int lblPagesWidth = 35;

            int lblStatusOffsetX = 460;
            int lblStatusWidth = 110;
            try
            {
                for (int i = 0; i < clsMessageList.dtMessageList.Rows.Count; i++)
                {
                    #region DateList
                    Label lblDate = new Label();
                    lblDate.TextAlign = ControlTextAlign.MiddleLeft;
                    lblDate.Id = "lblDate" + i;
                    lblDate.Height = listRowHeight;
                    lblDate.Width = lblDateWidth;
                    lblDate.X = lblDateOffsetX;
                    lblDate.Y = offset + (rowSpacing * i);
                    // Uses a 12-hour clock with an AM/PM designator, so 14:05 shows as 02:05:00
                    // PM.
                    lblDate.Text = Convert.ToDateTime(clsMessageList.dtMessageList.Rows[i]["Date"]).ToString("yyyy-MM-dd hh:mm:ss tt");
                    ControlsNode.Add(lblDate);
                    #endregion

                    #region MsgNoList
                    Button btnMsgNo = new Button();
                    btnMsgNo.TextAlign = ControlTextAlign.MiddleRight;
                    btnMsgNo.Id = "btnMsgNo" + i;
                    btnMsgNo.Height = listRowHeight;
                    btnMsgNo.Width = btnMsgNoWidth;
                    btnMsgNo.X = btnMsgNoOffsetX;
                    btnMsgNo.Y = offset + (rowSpacing * i);
                    btnMsgNo.Text = clsMessageList.dtMessageList.Rows[i]["MessageNo"].ToString();
                    // The Tag holds MessageId rather than the displayed MessageNo.
                    // BtnMessage_Click reads it back with Convert.ToInt64.
                    btnMsgNo.Tag = clsMessageList.dtMessageList.Rows[i]["MessageId"].ToString();
                    btnMsgNo.OnClick = "btnMessage_Click";
                    // Called once for each row, but CreateOnClickHandler first removes any handler
                    // with the same id, so only one "btnMessage_Click" handler stays registered.
                    CreateOnClickHandler("btnMessage");
                    ControlsNode.Add(btnMsgNo);
                    #endregion

                    #region SenderList
                    Label lblSender = new Label();
                    lblSender.TextAlign = ControlTextAlign.MiddleLeft;
                    lblSender.Id = "lblSender" + i;
                    lblSender.Height = listRowHeight;
                    lblSender.Width = lblSenderWidth;
                    lblSender.X = lblSenderOffsetX;
                    lblSender.Y = offset + (rowSpacing * i);
                    lblSender.Text = clsMessageList.dtMessageList.Rows[i]["Sender"].ToString();
                    ControlsNode.Add(lblSender);
                    #endregion

                    #region PagesList
                    Label lblPages = new Label();
                    lblPages.TextAlign = ControlTextAlign.MiddleRight;
                    lblPages.Id = "lblPages" + i;
                    lblPages.Height = listRowHeight;
                    lblPages.Width = lblPagesWidth;
                    lblPages.X = lblPagesOffsetX;
                    lblPages.Y = offset + (rowSpacing * i);
                    lblPages.Text = clsMessageList.dtMessageList.Rows[i]["Page"].ToString();
                    ControlsNode.Add(lblPages);
                    #endregion

                    #region StatusList
                    Label lblStatus = new Label();
                    lblStatus.TextAlign = ControlTextAlign.MiddleLeft;
                    lblStatus.Id = "lblStatus" + i;
                    lblStatus.Height = listRowHeight;
                    lblStatus.Width = lblStatusWidth;
                    lblStatus.X = lblStatusOffsetX;
                    lblStatus.Y = offset + (rowSpacing * i);
                    lblStatus.Text = clsMessageList.dtMessageList.Rows[i]["Status"].ToString();
                    ControlsNode.Add(lblStatus);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                MediatorObject.log.ErrorFormat("[InboxForm.cs: GenerateInboxRow]Exception: {0}", ex.Message);
            }
        }
        /// <summary>
        /// Answers with the form named by the request's Target and asks for a full send instead of
        /// changes only.
        /// </summary>
        public bool save_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediatorObject = ((SSManagerComm)Mediator);
            Form tempForm = mediatorObject.FormsManager[(String)curRequest.Target, true];
            responseForm = tempForm;
            sendChangesOnly = false;
            return true;
        }
        /// <summary>
        /// Does the same as save_Click: answers with the Target form and asks for a full send.
        /// </summary>
        public bool cancel_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediatorObject = ((SSManagerComm)Mediator);
            Form tempForm = mediatorObject.FormsManager[(String)curRequest.Target, true];
            responseForm = tempForm;
            sendChangesOnly = false;
            return true;
        }
        /// <summary>
        /// The response form is fetched before the try, so MessageDetails is returned even when
        /// reading the button fails. In that case MessageIdSelected keeps its previous value.
        /// </summary>
        public bool BtnMessage_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediatorObject = ((SSManagerComm)Mediator);
            Form tempForm = mediatorObject.FormsManager["MessageDetails", true];
            responseForm = tempForm;

            mediatorObject.log.Debug("[InboxForm.cs: BtnMessage_Click]Start");
            try
            {
                // The request's ControlId names the clicked row's button, such as "btnMsgNo3".
                // That button's Tag is the message id.
                Button btnMsgNo = ((Button)ControlsNode[curRequest.ControlId]);
                mediatorObject.Session.MessageIdSelected = Convert.ToInt64(btnMsgNo.Tag);
                sendChangesOnly = false;
            }
            catch (Exception ex)
            {
                mediatorObject.log.ErrorFormat("[InboxForm.cs: BtnMessage_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                mediatorObject.log.Debug("[InboxForm.cs: BtnMessage_Click]End");
            }
            return true;
        }
        /// <summary>
        /// Answers with the Target form, while BindFilter rebuilds this form's grid from the search
        /// text.
        /// </summary>
        public bool btnSearch_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediatorObject = ((SSManagerComm)Mediator);
            Form tempForm = mediatorObject.FormsManager[(String)curRequest.Target, true];
            responseForm = tempForm;

            mediatorObject.log.Debug("[InboxForm.cs: btnSearch_Click]Start");
            try
            {
                BindFilter();
                sendChangesOnly = false;
                this.Refresh = BoolOptions.Invalid;
            }
            catch (Exception ex)
            {
                mediatorObject.log.ErrorFormat("[InboxForm.cs: btnSearch_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                mediatorObject.log.Debug("[InboxForm.cs: btnSearch_Click]End");
            }
            return true;
        }
        /// <summary>
        /// With the search box emptied, the search runs with an empty string. Both LIKE patterns
        /// become '%%', so the grid is redrawn as a filter list sorted newest first.
        /// </summary>
        public bool btnRevert_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm mediatorObject = ((SSManagerComm)Mediator);
            responseForm = this;

            mediatorObject.log.Debug("[InboxForm.cs: btnRevert_Click]Start");
            try
            {
                ClearTxtSearch();
                // Overwrites responseForm with the Target form that btnSearch_Click chose,
                // replacing the this set above.
                this.btnSearch_Click(curRequest, out responseForm, ref sendChangesOnly);
                sendChangesOnly = false;
                this.Refresh = BoolOptions.Invalid;
            }
            catch (Exception ex)
            {
                mediatorObject.log.ErrorFormat("[InboxForm.cs: btnRevert_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                mediatorObject.log.Debug("[InboxForm.cs: btnRevert_Click]End");
            }
            return true;
        }
        /// <summary>
        /// Type 0 gives the session's full list and 1 gives the filter list. Any other value
        /// returns the freshly constructed clsMessageList made at the start.
        /// </summary>
        private clsMessageList GetCurrentMessageList()
        {
            SSManagerComm MediatorObject = ((SSManagerComm)Mediator);

            clsMessageList clsMessageList = new clsMessageList();
            try
            {
                switch (MediatorObject.Session.TypeMessageList)
                {
                    case 0:
                        clsMessageList = MediatorObject.Session.clsMessageList;
                        break;
                    case 1:
                        clsMessageList = MediatorObject.Session.clsFilterMessageList;
                        break;
                }

            }
            catch (Exception ex)
            {
                MediatorObject.log.ErrorFormat("[InboxForm.cs: GetCurrentMessageList]Exception: {0}", ex.Message);
            }
            return clsMessageList;
        }
        /// <summary>
        /// Assumes the first control inside pnlSearch is the search TextBox. Both lookups run
        /// outside the try, so a missing panel or a failed cast throws to the caller's handler.
        /// </summary>
        private void ClearTxtSearch()
        {
            SSManagerComm MediatorObject = ((SSManagerComm)Mediator);
            Panel pnlSearch = (Panel)ControlsNode["pnlSearch"];
            TextBox txt = (TextBox)pnlSearch.ControlsInsidePanel[0];
            try
            {
                txt.Text = "";
            }
            catch (Exception ex)
            {
                MediatorObject.log.ErrorFormat("[InboxForm.cs: ClearTxtSearch]Exception: {0}", ex.Message);
            }
        }
        /// <summary>
        /// Rebuilds the grid from the rows of the full list that match the search text, storing the
        /// matches in the session's filter list.
        /// </summary>
        private void BindFilter()
        {
            SSManagerComm MediatorObject = ((SSManagerComm)Mediator);

            clsMessageList clsMessageList = MediatorObject.Session.clsMessageList;
            try
            {
                // Must run before the filter table is reset and before TypeMessageList changes.
                // ClearGridControl counts the rows of the current list to know which suffixed ids
                // to remove, and that list may be the filter list.
                ClearGridControl();
                MediatorObject.Session.clsFilterMessageList.dtMessageList = MediatorObject.Session.clsFilterMessageList.InitColumn();

                List<int> lstColumnWidth = new List<int>();
                Panel pnlSearch = (Panel)ControlsNode["pnlSearch"];
                int x;
                string sort = "Date DESC";
                // Reads the first control in pnlSearch, trimmed and lower-cased. The same text is
                // also used unescaped below, but only after it has parsed as an integer.
                string search = ((TextBox)pnlSearch.ControlsInsidePanel[0]).Text.Trim().ToLower();
                string likeSearch = EscapeLikeValue(search);
                string filter = string.Empty;
                // A numeric search such as "12" produces "MessageNo = 12 OR Page = 12 OR Sender
                // Like '%12%' OR Status Like '%12%'". Text such as "bob" only tests Sender and
                // Status, so numeric columns are never compared with text.
                if (Int32.TryParse(search, out x))
                {
                    filter = "MessageNo = <MessageNo> OR Page = <Page> OR Sender Like '%<Sender>%' OR Status Like '%<Status>%'";
                }
                else
                {
                    filter = "Sender Like '%<Sender>%' OR Status Like '%<Status>%'";
                }
                filter = filter.Replace("<MessageNo>", search);
                filter = filter.Replace("<Page>",search);
                filter = filter.Replace("<Date>", search);
                filter = filter.Replace("<Sender>", likeSearch);
                filter = filter.Replace("<Status>", likeSearch);

                // Returns the matching rows of the full list ordered by Date, newest first,
                // without changing the full list.
                DataRow[] result = clsMessageList.dtMessageList.Select(filter, sort);

                if (result.Length > 0)
                {
                    foreach (DataRow row in result)
                    {
                        // Copies each match into the filter table, whose columns were set up by
                        // InitColumn above.
                        MediatorObject.Session.clsFilterMessageList.dtMessageList.ImportRow(row);
                    }
                }

                GenerateTopBar();
                // Switches the session to the filter list's Type, so GenerateInboxRow and any
                // later ClearGridControl read the filtered rows.
                MediatorObject.Session.TypeMessageList = MediatorObject.Session.clsFilterMessageList.Type;
                GenerateInboxRow();
            }
            catch (Exception ex)
            {
                MediatorObject.log.ErrorFormat("[InboxForm.cs: BindFilter]Exception: {0}", ex.Message);
            }

        }
        /// <summary>
        /// Makes user text match literally inside a quoted DataTable LIKE pattern. It wraps [, ], %
        /// and * in brackets and doubles single quotes, so "50%" becomes "50[%]" and "o'neil"
        /// becomes "o''neil".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '[' || c == ']' || c == '%' || c == '*')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Removes the six header ids, then the five suffixed ids for each row index from 0 to the
        /// current list's row count minus 1. This only matches what was drawn if the list has not
        /// changed since GenerateInboxRow ran.
        /// </summary>
        private void ClearGridControl()
        {
            SSManagerComm MediatorObject = ((SSManagerComm)Mediator);

            clsMessageList clsMessageList = GetCurrentMessageList();
            try
            {
                #region Clear TopBar
                string[] listTemp = { "lblDate", "lblMsgNo", "lblSender", "lblPages", "lblStatus", "Line" };
                for (int i = 0; i < listTemp.Length; i++)
                    ControlsNode.Remove(listTemp[i].ToString());
                #endregion

                #region Clear InboxRow
                string[] list = { "lblDate", "btnMsgNo", "lblSender", "lblPages", "lblStatus" };
                for (int i = 0; i < clsMessageList.dtMessageList.Rows.Count; i++)
                {
                    for (int j = 0; j < list.Length; j++)
                        ControlsNode.Remove(list[j].ToString() + i);
                }

                #endregion
            }
            catch (Exception ex)
            {
                MediatorObject.log.ErrorFormat("[InboxForm.cs: ClearGridControl]Exception: {0}", ex.Message);
            }
        }
        /// <summary>
        /// Registers a click handler named controlID + "_Click", replacing any existing handler
        /// with that id so repeated calls leave a single entry.
        /// </summary>
        private void CreateOnClickHandler(string controlID)
        {
            SSManagerComm MediatorObject = ((SSManagerComm)Mediator);
            try
            {
                //Add Click Handler for control
                if (HandlersNode.ContainsKey(controlID + "_Click"))
                {
                    HandlersNode.Remove(controlID + "_Click");
                }
                //Adds a ControlClickHandler to the FormDescriptor

                Handler clickHandler = new Handler();
                clickHandler.Id = controlID + "_Click";
                clickHandler.Notify = BoolOptions.Invalid;
                clickHandler.Source = "main";
                HandlersNode.Add(clickHandler);
            }
            catch (Exception ex)
            {
                MediatorObject.log.ErrorFormat("[InboxForm.cs: CreateOnClickHandler]Exception: {0}", ex.Message);
            }
        }
    }
}
