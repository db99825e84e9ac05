/*
 * Holds the state of one fax-client run: who is signed in, the fields of the fax being composed,
 * recipients and documents, and table-backed message lists and address books. Session owns two
 * clsMessageList holders, six clsAddressBook holders, one MainPage and one CoverPage, all created
 * with the Session. Its constructor gives each holder a table with fixed columns from that
 * holder's InitColumn and a Type code. The rest of the program is left to fill the tables and
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace WelsaRix
{
    /// <summary>
    /// Central state object for the program. It is created with a constructor argument that its
    /// code does not read, and it exposes its holders as public fields that anyone can reassign.
    /// </summary>
    internal class Session
    {
        /// <summary>
        /// The full message list and a second list for filtered results. Both start with the same
        /// MessageId-keyed columns. Their Type codes are 0 and 1.
        /// </summary>
        public clsMessageList clsMessageList = new clsMessageList();
        public clsMessageList clsFilterMessageList = new clsMessageList();
        /// <summary>
        /// Six address-book holders with identical columns. They are told apart only by the Type
        /// codes 0 to 5 that the constructor assigns in declaration-independent order.
        /// </summary>
        public clsAddressBook clsWelsaRixAB = new clsAddressBook();
        public clsAddressBook clsExchangeAddressBook = new clsAddressBook();
        public clsAddressBook clsSelectedWelsaRixAB = new clsAddressBook();
        public clsAddressBook clsSelectedExchangeAB = new clsAddressBook();
        public clsAddressBook clsFilterWelsaRixAB = new clsAddressBook();
        public clsAddressBook clsFilterExchangeAB = new clsAddressBook();
        /// <summary>
        /// Created with the Session, so their default values are in effect until something assigns
        /// them.
        /// </summary>
        public MainPage MainPage = new MainPage();
        public CoverPage CoverPage = new CoverPage();

        private string _strSenderName = string.Empty, _strSenderCompany = string.Empty, _strSubject = string.Empty, _strNote = string.Empty, _strEmail = string.Empty;
        private string _strPassword = string.Empty;
        private int _intPriority = 0, _intTypeAddressBook=0, _intTypeMessageList = 0 ;
        /// <summary>
        /// Identifiers are long and start at 0. Nothing here checks or clears them between sends.
        /// </summary>
        private long _intUserId = 0, _intAdminId = 0, _intFaxId = 0, _intMessageIdSelected = 0;
        private string _strScheduleDate = string.Empty, _strTrackingInfo = string.Empty, _strBillingCode = string.Empty, _strNotifyEmail = string.Empty;
        private bool _bNotifyOnSuccess = false, _bNotifyOnFailed = false, _bOnHold = false,_bIsSendFaxSuccess = false,_bIsNoLogin = false;
        /// <summary>
        /// Tracking keys and values are two separate lists. Nothing in this class keeps their
        /// lengths equal, so code that reads them as pairs by index must add to both.
        /// </summary>
        private List<string> _strTrackingKey = new List<string>(), _strTrackingValue = new List<string>();
        /// <summary>
        /// Per-recipient details are kept as four separate lists. As with the tracking lists, no
        /// member here keeps them the same length.
        /// </summary>
        private List<string> _strRecipientName = new List<string>(), _strRecipientCompany = new List<string>(), _strRecipientFaxNo = new List<string>(), _strRecipientNotifyAdd = new List<string>();
        private List<string> _strDocumentName = new List<string>(), _strDocumentPath = new List<string>();
        /// <summary>
        /// Typed as object, so any value can be stored. Readers must cast each entry back to
        /// whatever type was added.
        /// </summary>
        private List<object> _objDocumentBytes = new List<object>();
        /// <summary>
        /// Per-recipient notification flags and per-document raw and merge flags. Each list grows
        /// independently of the string lists above.
        /// </summary>
        private List<bool> _bNotifyRecipientOnSendFail = new List<bool>(), _bNotifyRecipientOnSendSuccess = new List<bool>(), _bIsRawFax = new List<bool>(), _bIsMergeDocument = new List<bool>();
                
        /// <summary>
        /// The field initializers only give each holder an empty DataTable with no columns. This
        /// constructor replaces each of them with a table built by InitColumn, so a holder's
        /// columns and primary key exist only after a Session is constructed.
        /// </summary>
        public Session(object parent)
        {
            clsMessageList.dtMessageList = clsMessageList.InitColumn();
            clsFilterMessageList.dtMessageList = clsFilterMessageList.InitColumn();
            clsWelsaRixAB.dtAddressBook = clsWelsaRixAB.InitColumn();
            clsExchangeAddressBook.dtAddressBook = clsExchangeAddressBook.InitColumn();
            clsFilterWelsaRixAB.dtAddressBook = clsFilterWelsaRixAB.InitColumn();
            clsFilterExchangeAB.dtAddressBook = clsFilterExchangeAB.InitColumn();
            clsSelectedWelsaRixAB.dtAddressBook = clsSelectedWelsaRixAB.InitColumn();
            clsSelectedExchangeAB.dtAddressBook = clsSelectedExchangeAB.InitColumn();


            // Type codes are plain integers set only here. Message lists use 0 and 1, and address
            // books use 0 to 5, so the same number can appear on a message list and an address
            // book.
            clsMessageList.Type = 0;
            clsFilterMessageList.Type = 1;
            clsWelsaRixAB.Type = 0;
            clsExchangeAddressBook.Type = 1;
            clsFilterWelsaRixAB.Type = 2;
            clsFilterExchangeAB.Type = 3;
            clsSelectedWelsaRixAB.Type = 4;
            clsSelectedExchangeAB.Type = 5;
        }                      

        public long UserId
        {
            get { return _intUserId; }
            set { _intUserId = value; }
        }

        public long AdminId
        {
            get { return _intAdminId; }
            set { _intAdminId = value; }
        }
        
        public long FaxId
        {
            get { return _intFaxId; }
            set { _intFaxId = value; }
        }

        public long MessageIdSelected
        {
            get { return _intMessageIdSelected; }
            set { _intMessageIdSelected = value; }
        }

        public string SenderName
        {
            get { return _strSenderName; }
            set { _strSenderName = value; }
        }

        public string SenderCompany
        {
            get { return _strSenderCompany; }
            set { _strSenderCompany = value; }
        }        

        public string Subject
        {
            get { return _strSubject; }
            set { _strSubject = value; }
        }

        public string Note
        {
            get { return _strNote; }
            set { _strNote = value; }
        }

        /// <summary>
        /// Starts at 0. MainPage.intPriority starts at 50, so the two priorities differ until one
        /// is copied into the other.
        /// </summary>
        public int Priority
        {
            get { return _intPriority; }
            set { _intPriority = value; }
        }

        public int TypeMessageList
        {
            get { return _intTypeMessageList; }
            set { _intTypeMessageList = value; }
        }

        public int TypeAddressBook {
            get { return _intTypeAddressBook; }
            set { _intTypeAddressBook = value;}
        }

        public string ScheduleDate
        {
            get { return _strScheduleDate; }
            set { _strScheduleDate = value; }
        }

        public string TrackingInfo
        {
            get { return _strTrackingInfo; }
            set { _strTrackingInfo = value; }
        }

        public string BillingCode
        {
            get { return _strBillingCode; }
            set { _strBillingCode = value; }
        }

        public string NotifyEmail
        {
            get { return _strNotifyEmail; }
            set { _strNotifyEmail = value; }
        }

        public string Email
        {
            get { return _strEmail; }
            set { _strEmail = value; }
        }

        public string Password
        {
            get { return _strPassword; }
            set { _strPassword = value; }
        }

        public bool NotifyOnSuccess
        {
            get { return _bNotifyOnSuccess; }
            set { _bNotifyOnSuccess = value; }
        }

        public bool NotifyOnFailed
        {
            get { return _bNotifyOnFailed; }
            set { _bNotifyOnFailed = value; }
        }

        public bool OnHold
        {
            get { return _bOnHold; }
            set { _bOnHold = value; }
        }

        public bool IsSendFaxSuccess {
            get { return _bIsSendFaxSuccess; }
            set { _bIsSendFaxSuccess = value; }
        }

        public bool IsNoLogin {
            get { return _bIsNoLogin; }
            set { _bIsNoLogin = value; }
        }
                
        /// <summary>
        /// Each getter returns the stored list itself, so callers that Add or Clear through it
        /// change the session's state directly. A setter swaps in a whole new list, and any old
        /// reference a caller kept no longer reflects the session.
        /// </summary>
        public List<string> TrackingKey
        {
            get { return _strTrackingKey; }
            set { _strTrackingKey = value; }
        }

        public List<string> TrackingValue
        {
            get { return _strTrackingValue; }
            set { _strTrackingValue = value; }
        }

        public List<string> RecipientName
        {
            get { return _strRecipientName; }
            set { _strRecipientName = value; }
        }

        public List<string> RecipientCompany
        {
            get { return _strRecipientCompany; }
            set { _strRecipientCompany = value; }
        }

        public List<string> RecipientFaxNo
        {
            get { return _strRecipientFaxNo; }
            set { _strRecipientFaxNo = value; }
        }

        public List<string> RecipientNotifyAdd
        {
            get { return _strRecipientNotifyAdd; }
            set { _strRecipientNotifyAdd = value; }
        }

        public List<string> DocumentName
        {
            get { return _strDocumentName; }
            set { _strDocumentName = value; }
        }

        public List<string> DocumentPath
        {
            get { return _strDocumentPath; }
            set { _strDocumentPath = value; }
        }

        public List<object> DocumentBytes
        {
            get { return _objDocumentBytes; }
            set { _objDocumentBytes = value; }
        }

        public List<bool> IsRawFax
        {
            get { return _bIsRawFax; }
            set { _bIsRawFax = value; }

        }

        public List<bool> NotifyRecipientOnSendFail
        {
            get { return _bNotifyRecipientOnSendFail; }
            set { _bNotifyRecipientOnSendFail = value; }
        }

        public List<bool> NotifyRecipientOnSendSuccess
        {
            get { return _bNotifyRecipientOnSendSuccess; }
            set { _bNotifyRecipientOnSendSuccess = value; }
        }
        public List<bool> IsMergeDocument
        {
            get { return _bIsMergeDocument; }
            set { _bIsMergeDocument = value; }
        }
        
    }

    /// <summary>
    /// Plain holder for the single-recipient fields of the main screen: fax number, raw-fax flag,
    /// name, company, subject, note and priority. It has no logic of its own.
    /// </summary>
    public class MainPage
    {
        private string _strFaxNo = string.Empty;
        private bool _bIsRawFax = false;
        private string _strRecipientName = string.Empty, _strRecipientCompany = string.Empty, _strSubject = string.Empty, _strNote = string.Empty;
        /// <summary>
        /// Default priority for a new MainPage. Compare Session.Priority, which starts at 0.
        /// </summary>
        private int _intPriority = 50;
        
        public string strFaxNo
        {
            get { return _strFaxNo; }
            set { _strFaxNo = value; }
        }        

        public bool bIsRawFax
        {
            get { return _bIsRawFax; }
            set { _bIsRawFax = value; }
        }

        public string strRecipientName
        {
            get { return _strRecipientName; }
            set { _strRecipientName = value; }
        }

        public string strRecipientCompany
        {
            get { return _strRecipientCompany; }
            set { _strRecipientCompany = value; }
        }

        public string strSubject
        {
            get { return _strSubject; }
            set { _strSubject = value; }
        }

        public string strNote
        {
            get { return _strNote; }
            set { _strNote = value; }
        }

        public int intPriority
        {
            get { return _intPriority; }
            set { _intPriority = value; }
        }
    }

    /// <summary>
    /// Available cover pages as two lists, ids and names, plus the currently selected id and name.
    /// The selected values are stored separately, so nothing here checks that they match an entry
    /// in the lists.
    /// </summary>
    public class CoverPage
    {
        private long _intCoverPageSelectedId = 0;
        private List<long> _intCoverPageId = new List<long> ();
        private string _strCoverPageSelectedName = string.Empty;
        private List<string> _strCoverPageName = new List<string>();

        public List<long> CoverPageId
        {
            get { return _intCoverPageId; }
            set { _intCoverPageId = value; }
        }

        public List<string> CoverPageName
        {
            get { return _strCoverPageName; }
            set { _strCoverPageName = value; }
        }

        public long CoverPageSelectedId
        {
            get { return _intCoverPageSelectedId; }
            set { _intCoverPageSelectedId = value; }
        }

        public string CoverPageSelectedName
        {
            get { return _strCoverPageSelectedName; }
            set { _strCoverPageSelectedName = value; }
        }
    }

    /// <summary>
    /// Pairs a message DataTable with an integer Type code.
    /// </summary>
    public class clsMessageList
    {
        /// <summary>
        /// Starts with no columns. Code that adds rows before InitColumn's result is assigned here
        /// would find none of the expected columns.
        /// </summary>
        private DataTable _dtMessageList = new DataTable();
        private int _intType = 0;

        public DataTable dtMessageList
        {
            get { return _dtMessageList; }
            set { _dtMessageList = value; }
        }

        public int Type
        {
            get { return _intType; }
            set { _intType = value; }
        }
        /// <summary>
        /// Builds and returns a new table without touching this instance, which is why the Session
        /// constructor assigns the result back to dtMessageList. Each call yields a fresh, empty
        /// table.
        /// </summary>
        public DataTable InitColumn()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("MessageId", typeof(long));
            dt.Columns.Add("MessageNo", typeof(long));
            dt.Columns.Add("Page", typeof(short));
            dt.Columns.Add("Date", typeof(DateTime));
            dt.Columns.Add("Sender", typeof(string));
            dt.Columns.Add("Status", typeof(string));
            // MessageId is the key. Adding a second row with the same MessageId throws a
            // ConstraintException, and a null MessageId is refused because key columns cannot be
            // null. Rows.Find can look up a message by its id.
            dt.PrimaryKey = new DataColumn[1] { dt.Columns["MessageId"] };
            return dt;
        }
    }
        
    /// <summary>
    /// Pairs an address DataTable with a Type code and a TotalRowShow count.
    /// </summary>
    public class clsAddressBook
    {
        private DataTable _dtAB = new DataTable();
        /// <summary>
        /// Starts at 0. Nothing in this class sets or uses it, so its meaning depends on the code
        /// that assigns it.
        /// </summary>
        private int _intTotalRowShow = 0;
        private int _intType = 0;

        public DataTable dtAddressBook
        {
            get { return _dtAB; }
            set { _dtAB = value; }
        }

        public int Type
        {
            get { return _intType; }
            set { _intType = value; }
        }

        public int TotalRowShow
        {
            get { return _intTotalRowShow; }
            set { _intTotalRowShow = value; }
        }
        /// <summary>
        /// Same pattern as clsMessageList.InitColumn: it returns a new keyed table and leaves
        /// dtAddressBook unchanged until the caller assigns the result.
        /// </summary>
        public DataTable InitColumn()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("AddressId", typeof(string));
            dt.Columns.Add("Address", typeof(string));
            dt.Columns.Add("CompanyName", typeof(string));
            dt.Columns.Add("DisplayName", typeof(string));
            dt.Columns.Add("IsRaw", typeof(bool));
            // AddressId is a string key, so "7" and "07" count as different rows. A duplicate or
            // null AddressId is rejected when the row is added.
            dt.PrimaryKey = new DataColumn[1] { dt.Columns["AddressId"] };
            return dt;
        }      
    }
}
