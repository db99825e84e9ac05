/*
 * Shows address-book entries as a list of checkboxes with name, company and fax labels, and
 * switches between a WelsaRix source and an Exchange source. Each source has a full view, a
 * filtered view and a selection table, all held in the session, and Session.TypeAddressBook
 * decides which one the getter methods return. GenerateAddressBook draws one checkbox and three
 * labels per row of the current table and records the row count in TotalRowShow.
 * SaveSelectedAddressId and ClearGridControl later read that count to find the same controls again
 * by ids such as "cb" plus the row index. Each click handler calls SaveSelectedAddressId to copy
 * the checkbox states into the selection table before it changes the view, and the handlers that
 * redraw clear the old controls before they change TypeAddressBook. Filter strings are built for
 * DataTable.Select, and the two static helpers escape quotes and LIKE wildcards in them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;
using obleVex;

namespace WelsaRix
{

    /// <summary>
    /// This class adds functionality and methods to the AddressBookForm
    /// form generated from DesignerUI.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [XmlRoot("form")]
    public class AddressBookForm : obleVex.Form
    {
        /// <summary>
        /// This Form_Load method will be called before the UI is displayed. It allows
        /// the application to change parameters on the screen prior to it being displayed.
        /// 
        /// Since controls generated in the designer follow a consistent pattern, their control names 
        /// are known prior to being rendered. For instances, a textbox named txtName will 
        /// be accessable in code as object.ControlsNode["txtName"]. This name will allows references to 
        /// the object instance in code so that changes can be made programatically. This pattern is 
        /// followed for all of the controls on the screen. Any UI change property except for 
        /// coordinates can be changed in this code block. 
        /// 
        /// </summary>
        /// <param name="curRequest">The request that triggered the event.</param>
        /// <param name="responseForm">The form to be displayed next.</param>
        /// <param name="sendChangesOnly">Whether only the changes to the form are sent.</param>
        public bool Form_Load(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            // result starts true, so an exception inside the try returns whatever value result
            // last held; only a load that reports false returns false.
            bool result = true;
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;

            // The out parameter is assigned before the try, so the early return and the catch path
            // both hand back this same form.
            responseForm = this;

            try
            {
                // This must be set before GenerateAddressBook, because GetCurrentAddressBook and
                // GetCurrentSavingAddressBook pick their tables from it.
                myMediator.Session.TypeAddressBook = (int)AddressBookType.WelsaRix;
                result = myMediator.Database.LoadWelsaRixAB(myMediator.Session.UserId.ToString(), string.Empty);

                // A failed load returns before any control is added, and sendChangesOnly keeps the
                // value the caller passed in.
                if (result == false) { return result; }

                this.Text = "WelsaRix Address Book";
                //hide/show footer button config
                ConfigureButton();

                //populate button
                GenerateTopBar();

                //populate content
                GenerateAddressBook();

                // sendChangesOnly and Refresh are set only when every step succeeds; after an
                // exception they keep their incoming values.
                sendChangesOnly = false;
                Refresh = BoolOptions.@true;
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the method goes on to return result.
                myMediator.log.ErrorFormat("[AddressBookForm.cs: Form_Load]Exception: {0}", ex.Message);
            }

            return result;
        }


        /// <summary>
        /// Puts the footer buttons in the WelsaRix state: its own button off and the Exchange
        /// button on. btnExchangeAB_Click calls it too, to restore this state after a failed
        /// Exchange load. An exception is logged and ignored.
        /// </summary>
        private void ConfigureButton()
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;

            try
            {
                Button btnWelsaRixAB = (Button)ControlsNode["btnWelsaRixAB"];
                Button btnExchangeAB = (Button)ControlsNode["btnExchangeAB"];

                btnWelsaRixAB.Enabled = BoolOptions.@false;
                btnExchangeAB.Enabled = BoolOptions.@true;
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: ConfigureButton]Exception: {0}", ex.Message);
            }
        }


        /// <summary>
        /// Adds the three column headers and a divider above the rows. Their ids are the exact
        /// names that ClearGridControl removes before each redraw, so any id renamed here must be
        /// renamed there too.
        /// </summary>
        private void GenerateTopBar()
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;

            #region --Initialize Variable--
            // The header labels start at Y 145 and are 25 high, so they end at Y 170, where the
            // line is drawn; GenerateAddressBook starts its rows at Y 180.
            int height = 145;

            int Lheight = 25;
            int LwidthRecName = 125;
            int LwidthRecComp = 200;
            int LwidthRecFax = 150;

            // Headers sit at X 90, 240 and 460, while the row labels under them start at 80, 225
            // and 450 with the same widths.
            int Lleft1 = 90;
            int Lleft2 = 240;
            int Lleft3 = 460;

            #endregion

            try
            {
                #region --Initialize Label--
                Label lRecName = new Label();
                lRecName.TextAlign = ControlTextAlign.MiddleCenter;
                lRecName.Id = "lRecName0";
                lRecName.Height = Lheight;
                lRecName.Width = LwidthRecName;
                lRecName.X = Lleft1;
                lRecName.Y = height;
                lRecName.Text = "Recipient Name";

                ControlsNode.Add(lRecName);
                #endregion

                #region --Initialize Label--
                Label lRecComp = new Label();
                lRecComp.TextAlign = ControlTextAlign.MiddleCenter;
                lRecComp.Id = "lRecComp0";
                lRecComp.Height = Lheight;
                lRecComp.Width = LwidthRecComp;
                lRecComp.X = Lleft2;
                lRecComp.Y = height;
                lRecComp.Text = "Recipient Company";

                ControlsNode.Add(lRecComp);
                #endregion

                #region --Initialize Label--
                Label lRecFax = new Label();
                lRecFax.TextAlign = ControlTextAlign.MiddleCenter;
                lRecFax.Id = "lRecFax0";
                lRecFax.Height = Lheight;
                lRecFax.Width = LwidthRecFax;
                lRecFax.X = Lleft3;
                lRecFax.Y = height;
                lRecFax.Text = "Recipient Fax";

                ControlsNode.Add(lRecFax);
                #endregion

                #region --Initialize Line--
                // The divider runs from X 40 to X 570 and is 2 high.
                Line line = new Line();
                line.Id = "Line";
                line.Height = 2;
                line.Width = 530;
                line.X = 40;
                line.Y = 170;

                ControlsNode.Add(line);
                #endregion
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: GenerateTopBar]Exception: {0}", ex.Message);
            }
        }


        /// <summary>
        /// Draws one row for each row of the current table: checkbox "cb"+i, whose Tag is the
        /// AddressId, and labels "lblRecName"+i, "lblCompName"+i and "lblFax"+i. A checkbox starts
        /// checked when its AddressId is present in the selection table of the same source.
        /// </summary>
        private void GenerateAddressBook()
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            myMediator.log.Debug("[AddressBookForm.cs: GenerateAddressBook]Start");

            #region --Initialize & Assign Initial Parameters--
            // Both getters read Session.TypeAddressBook, so the caller must set it before calling
            // this method.
            clsAddressBook clsCurrentAB = this.GetCurrentAddressBook();
            clsAddressBook clsSelectedAB = this.GetCurrentSavingAddressBook();

            // Row i is placed at Y 180 + 35*i; for example the third row (i = 2) sits at 250. Each
            // control is 30 high, which leaves a 5-pixel gap between rows.
            int height = 180;

            int Cheight = 30;
            int Cleft = 40;
            int Cwidth = 50;

            int Lheight = 30;
            int LleftRecName = 80;
            int LwidthRecName = 125;

            int LleftRecComp = 225;
            int LwidthRecComp = 200;

            int LleftRecFax = 450;
            int LwidthRecFax = 150;

            int btop = 35; //the height of button text box

            //prepare for the selected row
            DataView filtered_dv = new DataView(clsSelectedAB.dtAddressBook);
            // ToTable(true, ...) keeps only distinct AddressId values, so a lookup below finds at
            // most one match. These lines sit outside the try, so an exception here is not caught
            // in this method and reaches the caller.
            DataTable selectedAddressIds = filtered_dv.ToTable(true, "AddressId");
            #endregion

            try
            {
                // ClearGridControl and SaveSelectedAddressId both loop up to TotalRowShow, so it
                // must equal the number of rows drawn here.
                clsCurrentAB.TotalRowShow = clsCurrentAB.dtAddressBook.Rows.Count;

                myMediator.log.DebugFormat("[AddressBookForm.cs: GenerateAddressBook]AddressBookType: {0}", clsCurrentAB.Type);
                myMediator.log.DebugFormat("[AddressBookForm.cs: GenerateAddressBook]TotalRowShow: {0}", clsCurrentAB.TotalRowShow);

                for (int i = 0; i < clsCurrentAB.dtAddressBook.Rows.Count; i++)
                {
                    #region --Initialize CheckBox--
                    CheckBox cb = new CheckBox();

                    cb.Id = "cb" + i;
                    cb.Height = Cheight;
                    cb.Width = Cwidth;
                    cb.X = Cleft;
                    cb.Y = height + (btop * i);
                    #endregion

                    // The Tag keeps the AddressId so that SaveSelectedAddressId can confirm that
                    // checkbox i still belongs to row i of the table.
                    cb.Tag = clsCurrentAB.dtAddressBook.Rows[i]["AddressId"].ToString();

                    // Check which address book to show. 
                    // Revert button restores back to selected address book
                    bool isAddressExist = (selectedAddressIds.Select("AddressId = '" + EscapeFilterValue(cb.Tag) + "'").Length == 1);
                    // The id is quote-escaped before it goes into the filter, so an id containing
                    // an apostrophe stays inside the quoted literal.
                    if (isAddressExist == false)
                    {
                        cb.Checked = BoolOptions.@false;
                    }
                    else
                    {
                        cb.Checked = BoolOptions.@true;
                    }

                    ControlsNode.Add(cb);


                    #region --Initialize Label--
                    Label lblRecName = new Label();
                    lblRecName.TextAlign = ControlTextAlign.MiddleCenter;
                    lblRecName.Id = "lblRecName" + i;
                    lblRecName.Height = Lheight;
                    lblRecName.Width = LwidthRecName;
                    lblRecName.X = LleftRecName;
                    lblRecName.Y = height + (btop * i);
                    lblRecName.Text = clsCurrentAB.dtAddressBook.Rows[i]["DisplayName"].ToString();

                    ControlsNode.Add(lblRecName);
                    #endregion

                    #region --Initialize Label--
                    Label lblCompName = new Label();
                    lblCompName.TextAlign = ControlTextAlign.MiddleCenter;
                    lblCompName.Id = "lblCompName" + i;
                    lblCompName.Height = Lheight;
                    lblCompName.Width = LwidthRecComp;
                    lblCompName.X = LleftRecComp;
                    lblCompName.Y = height + (btop * i);
                    lblCompName.Text = clsCurrentAB.dtAddressBook.Rows[i]["CompanyName"].ToString();

                    ControlsNode.Add(lblCompName);
                    #endregion

                    #region --Initialize Label--
                    Label lblFax = new Label();
                    lblFax.TextAlign = ControlTextAlign.MiddleCenter;
                    lblFax.Id = "lblFax" + i;
                    lblFax.Height = Lheight;
                    lblFax.Width = LwidthRecFax;
                    lblFax.X = LleftRecFax;
                    lblFax.Y = height + (btop * i);
                    // The fax column is filled from the Address column.
                    lblFax.Text = clsCurrentAB.dtAddressBook.Rows[i]["Address"].ToString();

                    ControlsNode.Add(lblFax);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: GenerateAddressBook]Exception: {0}", ex.Message);
            }
            finally
            {
                // End is logged in finally, so it also appears after an exception.
                myMediator.log.Debug("[AddressBookForm.cs: GenerateAddressBook]End");
            }
        }

        /// <summary>
        /// Stores AB in the session slot chosen by AB's own Type, not by Session.TypeAddressBook. A
        /// Type that matches none of the six cases stores nothing.
        /// </summary>
        private void SaveToSession(clsAddressBook AB)
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;

            try
            {
                switch (AB.Type)
                {
                    case (int)AddressBookType.WelsaRix:
                        myMediator.Session.clsWelsaRixAB = AB;
                        break;
                    case (int)AddressBookType.Exchange:
                        myMediator.Session.clsExchangeAddressBook = AB;
                        break;
                    case (int)AddressBookType.FilterWelsaRix:
                        myMediator.Session.clsFilterWelsaRixAB = AB;
                        break;
                    case (int)AddressBookType.FilterExchange:
                        myMediator.Session.clsFilterExchangeAB = AB;
                        break;
                    case (int)AddressBookType.SelectedWelsaRix:
                        myMediator.Session.clsSelectedWelsaRixAB = AB;
                        break;
                    case (int)AddressBookType.SelectedExchange:
                        myMediator.Session.clsSelectedExchangeAB = AB;
                        break;
                }
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: SaveToSession]Exception: {0}", ex.Message);
            }
        }


        /// <summary>
        /// Saves the checkbox states and returns the form named by the request target. It returns
        /// true and sends the whole form even when saving fails. The form lookup sits outside the
        /// try.
        /// </summary>
        public bool back_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            Form localizedForm = myMediator.FormsManager[curRequest.Target, true];

            try
            {
                this.SaveSelectedAddressId();
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: back_Click]Exception: {0}", ex.Message);
            }

            responseForm = localizedForm;
            sendChangesOnly = false;
            return true;
        }


        /// <summary>
        /// Switches to the WelsaRix view, and the order of steps matters. Checks are saved while
        /// the old type still maps the checkboxes to the old table. The grid is cleared while
        /// TypeAddressBook still names the old view, so ClearGridControl removes as many rows as
        /// were drawn. Only then is the new type set and the grid redrawn. The search box is
        /// emptied, so the new view starts unfiltered.
        /// </summary>
        public bool btnWelsaRixAB_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            myMediator.log.Debug("[AddressBookForm.cs: btnWelsaRixAB_Click]Start");
            Form localizedForm = myMediator.FormsManager[curRequest.Target, true];

            responseForm = localizedForm;

            bool blResult = true;

            try
            {
                this.SaveSelectedAddressId();

                blResult = myMediator.Database.LoadWelsaRixAB(myMediator.Session.UserId.ToString(), string.Empty);
                // A failed load returns false with the old grid still on screen and the buttons
                // unchanged.
                if (blResult == false) { return blResult; }

                this.ClearTextBoxSearch();
                this.ClearGridControl();

                Button btnExchangeAB = (Button)ControlsNode["btnExchangeAB"];
                btnExchangeAB.Enabled = BoolOptions.@true;

                Button btnWelsaRixAB = (Button)ControlsNode["btnWelsaRixAB"];
                btnWelsaRixAB.Enabled = BoolOptions.@false;

                this.Text = "WelsaRix Address Book";
                this.GenerateTopBar();

                // The type changes only after ClearGridControl has used the old view's row count.
                myMediator.Session.TypeAddressBook = (int)AddressBookType.WelsaRix;
                this.GenerateAddressBook();

                sendChangesOnly = false;
                Refresh = BoolOptions.@true;
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: btnWelsaRixAB_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                myMediator.log.Debug("[AddressBookForm.cs: btnWelsaRixAB_Click]End");
            }

            return blResult;
        }


        /// <summary>
        /// Follows the same steps as btnWelsaRixAB_Click but loads Exchange entries, with the title
        /// "Outlook Address Book" and the button states reversed. The load takes no user id.
        /// </summary>
        public bool btnExchangeAB_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            myMediator.log.Debug("[AddressBookForm.cs: btnExchangeAB_Click]Start");
            Form localizedForm = myMediator.FormsManager[curRequest.Target, true];

            responseForm = localizedForm;

            bool blResult = true;

            try
            {
                this.SaveSelectedAddressId();

                blResult = myMediator.Database.LoadExchange2007AB();
                // On a failed Exchange load the buttons are reset to the WelsaRix state. The grid
                // is left as it was.
                if (blResult == false) { this.ConfigureButton(); return blResult; }

                this.ClearTextBoxSearch();
                this.ClearGridControl();

                Button btnExchangeAB = (Button)ControlsNode["btnExchangeAB"];
                btnExchangeAB.Enabled = BoolOptions.@false;

                Button btnWelsaRixAB = (Button)ControlsNode["btnWelsaRixAB"];
                btnWelsaRixAB.Enabled = BoolOptions.@true;

                this.Text = "Outlook Address Book";
                this.GenerateTopBar();

                // As in the WelsaRix handler, the type is set only after the old grid is cleared.
                myMediator.Session.TypeAddressBook = (int)AddressBookType.Exchange;
                this.GenerateAddressBook();

                sendChangesOnly = false;
                Refresh = BoolOptions.@true;
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: btnExchangeAB_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                myMediator.log.Debug("[AddressBookForm.cs: btnExchangeAB_Click]End");
            }

            return blResult;
        }


        /// <summary>
        /// Saves the current checks and then rebuilds the filtered view from the search box text
        /// through BindFilter. It returns true even when the filter throws.
        /// </summary>
        public bool btnSearch_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            myMediator.log.Debug("[AddressBookForm.cs: btnSearch_Click]Start");
            Form localizedForm = myMediator.FormsManager[curRequest.Target, true];

            responseForm = localizedForm;

            try
            {
                this.SaveSelectedAddressId();

                this.BindFilter();

                sendChangesOnly = false;
                Refresh = BoolOptions.@true;
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: btnSearch_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                myMediator.log.Debug("[AddressBookForm.cs: btnSearch_Click]End");
            }

            return true;
        }


        /// <summary>
        /// Empties the search box and then runs the search path. An empty keyword gives the pattern
        /// '%%', which matches any non-null value, so the view goes back to the whole parent
        /// table's entries sorted by DisplayName, with checks restored from the selection table.
        /// SaveSelectedAddressId runs here and again inside btnSearch_Click over the same
        /// checkboxes.
        /// </summary>
        public bool btnRevert_Click(Request curRequest, out Form responseForm, ref bool sendChangesOnly)
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            myMediator.log.Debug("[AddressBookForm.cs: btnRevert_Click]Start");
            responseForm = this;

            try
            {
                this.ClearTextBoxSearch();
                this.SaveSelectedAddressId();

                // responseForm, first set to this, is replaced by the form that btnSearch_Click
                // returns.
                this.btnSearch_Click(curRequest, out responseForm, ref sendChangesOnly);

                sendChangesOnly = false;
                Refresh = BoolOptions.@true;
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: btnRevert_Click]Exception: {0}", ex.Message);
            }
            finally
            {
                myMediator.log.Debug("[AddressBookForm.cs: btnRevert_Click]End");
            }

            return true;
        }

        /// <summary>
        /// when go back, filter, changing address book, revert, we have to save our data
        /// </summary>

        private void SaveSelectedAddressId()
        {
            // Walks the TotalRowShow rows on screen. A checked row is copied into the selection
            // table if its AddressId is not already there, and an unchecked row removes every
            // selection row with that AddressId. Rows outside the current view are not touched, so
            // an entry selected in a filtered view stays selected after the filter is cleared.
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            myMediator.log.Debug("[AddressBookForm.cs: SaveSelectedAddressId]Start");

            #region --Checking the address book for which one is checked--
            clsAddressBook clsCurrentAB = this.GetCurrentAddressBook();
            myMediator.log.DebugFormat("[AddressBookForm.cs: SaveSelectedAddressId]AddressBookType: {0}", clsCurrentAB.Type);

            clsAddressBook clsSelectedAB = this.GetCurrentSavingAddressBook();

            try
            {
                int totalDataByFilter = clsCurrentAB.TotalRowShow;

                for (int i = 0; i < totalDataByFilter; i++)
                {
                    // Every index below TotalRowShow needs a matching "cb" control. If one is
                    // missing, the exception ends the loop in the catch, and the later rows and
                    // both SaveToSession calls are skipped.
                    CheckBox cb = (CheckBox)ControlsNode["cb" + i];
                    DataRow dr = clsCurrentAB.dtAddressBook.Rows[i];

                    //can check & uncheck and keep the value
                    if (Convert.ToBoolean(cb.Checked.ToString()))
                    {
                        // The tag check skips the row if the table's order no longer matches the
                        // drawn checkboxes.
                        if (dr["AddressId"].ToString() == cb.Tag)
                        {
                            // The row is imported only when its id is not already present once, so
                            // repeated saves do not add copies.
                            if (clsSelectedAB.dtAddressBook.Select("AddressId = '" + EscapeFilterValue(cb.Tag) + "'").Length != 1)
                            {
                                clsSelectedAB.dtAddressBook.ImportRow(dr);
                            }
                        }
                    }
                    else //if uncheck
                    {
                        DataRow[] drsUnselected = clsSelectedAB.dtAddressBook.Select("AddressId = '" + EscapeFilterValue(cb.Tag) + "'");

                        // Removing every match also clears any copies of the same AddressId.
                        if (drsUnselected.Length > 0)
                        {
                            foreach (DataRow drUnselected in drsUnselected)
                            {
                                clsSelectedAB.dtAddressBook.Rows.Remove(drUnselected);
                            }
                        }
                    }
                }

                myMediator.log.DebugFormat("[AddressBookForm.cs: SaveSelectedAddressId]TotalSave: {0}", clsSelectedAB.dtAddressBook.Rows.Count);

                // Both books are written back to the session slots chosen by their own Type
                // values.
                this.SaveToSession(clsCurrentAB);
                this.SaveToSession(clsSelectedAB);
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: SaveSelectedAddressId]Exception: {0}", ex.Message);
            }
            finally
            {
                myMediator.log.Debug("[AddressBookForm.cs: SaveSelectedAddressId]End");
            }
            #endregion
        }


        /// <summary>
        /// Returns the table currently on screen, chosen by Session.TypeAddressBook. The Selected
        /// types and unknown types fall back to a freshly constructed clsAddressBook.
        /// </summary>
        private clsAddressBook GetCurrentAddressBook()
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            clsAddressBook clsAB = new clsAddressBook();

            try
            {
                switch (myMediator.Session.TypeAddressBook)
                {
                    case (int)AddressBookType.WelsaRix:
                        clsAB = myMediator.Session.clsWelsaRixAB;
                        break;
                    case (int)AddressBookType.Exchange:
                        clsAB = myMediator.Session.clsExchangeAddressBook;
                        break;
                    case (int)AddressBookType.FilterWelsaRix:
                        clsAB = myMediator.Session.clsFilterWelsaRixAB;
                        break;
                    case (int)AddressBookType.FilterExchange:
                        clsAB = myMediator.Session.clsFilterExchangeAB;
                        break;
                }
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: GetCurrentAddressBook]Exception: {0}", ex.Message);
            }

            return clsAB;
        }


        /// <summary>
        /// Maps both the full and the filtered type of a source to that source's full table.
        /// BindFilter searches this table, so a new search never narrows an earlier filtered
        /// result.
        /// </summary>
        private clsAddressBook GetCurrentParentAddressBook()
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            clsAddressBook clsAB = new clsAddressBook();

            try
            {
                switch (myMediator.Session.TypeAddressBook)
                {
                    case (int)AddressBookType.WelsaRix:
                    case (int)AddressBookType.FilterWelsaRix:
                        clsAB = myMediator.Session.clsWelsaRixAB;
                        break;
                    case (int)AddressBookType.Exchange:
                    case (int)AddressBookType.FilterExchange:
                        clsAB = myMediator.Session.clsExchangeAddressBook;
                        break;
                }
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: GetCurrentParentAddressBook]Exception: {0}", ex.Message);
            }

            return clsAB;
        }


        /// <summary>
        /// WelsaRix and Exchange each keep one selection table that is shared by their full and
        /// filtered views.
        /// </summary>
        private clsAddressBook GetCurrentSavingAddressBook()
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            clsAddressBook clsAB = new clsAddressBook();

            try
            {
                // Any type other than these four returns the freshly constructed fallback instead
                // of a session table.
                switch (myMediator.Session.TypeAddressBook)
                {
                    case (int)AddressBookType.WelsaRix:
                    case (int)AddressBookType.FilterWelsaRix:
                        clsAB = myMediator.Session.clsSelectedWelsaRixAB;
                        break;
                    case (int)AddressBookType.Exchange:
                    case (int)AddressBookType.FilterExchange:
                        clsAB = myMediator.Session.clsSelectedExchangeAB;
                        break;
                }
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: GetCurrentSavingAddressBook]Exception: {0}", ex.Message);
            }

            return clsAB;
        }


        /// <summary>
        /// Returns the filtered book of the current source; BindFilter replaces its table on each
        /// search.
        /// </summary>
        private clsAddressBook GetCurrentFilterAddressBook()
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;
            clsAddressBook clsAB = new clsAddressBook();

            try
            {
                switch (myMediator.Session.TypeAddressBook)
                {
                    case (int)AddressBookType.WelsaRix:
                    case (int)AddressBookType.FilterWelsaRix:
                        clsAB = myMediator.Session.clsFilterWelsaRixAB;
                        break;
                    case (int)AddressBookType.Exchange:
                    case (int)AddressBookType.FilterExchange:
                        clsAB = myMediator.Session.clsFilterExchangeAB;
                        break;
                }
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: GetCurrentFilterAddressBook]Exception: {0}", ex.Message);
            }

            return clsAB;
        }


        /// <summary>
        /// The search box is taken as the first control inside pnlSearch.
        /// </summary>
        private void ClearTextBoxSearch()
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;

            try
            {
                Panel pnlSearch = (Panel)ControlsNode["pnlSearch"];
                TextBox tbSearch = (TextBox)pnlSearch.ControlsInsidePanel[0];
                tbSearch.Text = string.Empty;
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: ClearTextBoxSearch]Exception: {0}", ex.Message);
            }
        }


        /// <summary>
        /// Searches the full table of the current source and copies the matches into that source's
        /// filter book. It saves that book to the session, switches TypeAddressBook to it and
        /// redraws the grid.
        /// </summary>
        private void BindFilter()
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;

            clsAddressBook clsCurrentAB = this.GetCurrentParentAddressBook(); //do filter on parent AB
            clsAddressBook clsFilterAB = this.GetCurrentFilterAddressBook(); //keep the filter result in new AB

            try
            {
                // The filter table is replaced with InitColumn's table so earlier matches do not
                // remain. ClearGridControl runs while the type still names the old view, so it
                // removes the rows that view drew.
                clsFilterAB.dtAddressBook = clsFilterAB.InitColumn();
                this.ClearGridControl();

                List<int> lstTotalSearch = new List<int>();

                Panel pnlSearch = (Panel)ControlsNode["pnlSearch"];

                string orderBy = "DisplayName ASC";
                // The keyword is trimmed, lowercased and escaped; for example "50%" becomes
                // "50[%]" and "O'Neil" becomes "o''neil". Whether LIKE then ignores case depends
                // on the table's CaseSensitive setting.
                string searchKeyword = EscapeLikeValue(((TextBox)pnlSearch.ControlsInsidePanel[0]).Text.Trim().ToLower());
                // All three placeholders get the same keyword; "smith" yields "Address Like
                // '%smith%' OR CompanyName Like '%smith%' OR DisplayName Like '%smith%'".
                string filter = "Address Like '%<Address>%' OR CompanyName Like '%<CompanyName>%' OR DisplayName Like '%<DisplayName>%'";

                filter = filter.Replace("<Address>", searchKeyword);
                filter = filter.Replace("<CompanyName>", searchKeyword);
                filter = filter.Replace("<DisplayName>", searchKeyword);

                // Matches come back sorted by DisplayName, and ImportRow keeps that order, so
                // screen row i is the i-th match.
                DataRow[] drsFiltered = clsCurrentAB.dtAddressBook.Select(filter, orderBy);

                if (drsFiltered.Length > 0)
                {
                    foreach (DataRow drFiltered in drsFiltered)
                    {
                        clsFilterAB.dtAddressBook.ImportRow(drFiltered);
                    }
                }

                clsFilterAB.TotalRowShow = clsFilterAB.dtAddressBook.Rows.Count;
                this.SaveToSession(clsFilterAB);

                this.GenerateTopBar();

                // The view switches to the filter book's own Type, so the getters now return the
                // filtered table for the redraw and for later saves.
                myMediator.Session.TypeAddressBook = clsFilterAB.Type;
                this.GenerateAddressBook();
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: BindFilter]Exception: {0}", ex.Message);
            }
        }


        /// <summary>
        /// Removes the four header controls and the four controls of each drawn row. It must run
        /// before TypeAddressBook changes, because the row count comes from the current view's
        /// TotalRowShow; with 5 rows drawn it removes 20 row controls plus the 4 headers.
        /// </summary>
        private void ClearGridControl()
        {
            SSManagerComm myMediator = (SSManagerComm)this.Mediator;

            try
            {
                clsAddressBook clsAB = this.GetCurrentAddressBook();

                #region --Removing the Form Property--
                string[] arrCategory = new string[] { "lRecName0", "lRecComp0", "lRecFax0", "Line" };
                string[] arrCategoryRow = new string[] { "lblFax", "lblCompName", "lblRecName", "cb" };

                for (int i = 0; i < arrCategory.Length; i++)
                    ControlsNode.Remove(arrCategory[i].ToString());

                for (int i = 0; i < clsAB.TotalRowShow; i++)
                    for (int j = 0; j < arrCategoryRow.Length; j++)
                        ControlsNode.Remove(arrCategoryRow[j].ToString() + i);
                #endregion
            }
            catch (Exception ex)
            {
                myMediator.log.ErrorFormat("[AddressBookForm.cs: ClearGridControl]Exception: {0}", ex.Message);
            }
        }


        /// <summary>
        /// Doubles single quotes so the value stays inside a quoted Select literal, for example
        /// "a'b" becomes "a''b"; null becomes an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }


        /// <summary>
        /// Wraps [, ], * and % in brackets so LIKE reads them literally, and doubles single quotes;
        /// for example "5*[x]" becomes "5[*][[]x[]]". Null becomes an empty string.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value ?? string.Empty)
            {
                if (c == '[' || c == ']' || c == '*' || c == '%')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }

}
