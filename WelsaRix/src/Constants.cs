/*
 * Holds the shared string keys and the address book enumeration. ProfileConstants.ConfigureIdVal
 * is the key under which AdminUI stores and reads the ConfigureTab in a profile's Tab collection.
 * The FormConstants form ids are the keys under which SSManagerComm registers each form type with
 * the forms manager. The other strings name fields and controls by text.
 */
namespace WelsaRix
{
    public class ProfileConstants
    {
        public const string ConfigureTabElement = "configuretab";
        /// <summary>
        /// Changing this value means existing saved profiles no longer find their configure tab
        /// under the new key.
        /// </summary>
        public const string ConfigureIdVal = "configure";

        public const string ServerIptbxId = "serverIp";
        public const string ExchangeServerUrltbxId = "exchangeServerUrl";
        public const string APIUrltbxId = "APIUrl";
        public const string SSLCheckBoxId = "cbSSL";
        public const string cbNoLogin = "cbNoLogin";
        /// <summary>
        /// Equals the control name txtUUsername used in AdminUI, as UserPasswordtbxId equals
        /// txtUPassword.
        /// </summary>
        public const string UserUsernametbxId = "txtUUsername";
        public const string UserPasswordtbxId = "txtUPassword";      
    }

    public class FormConstants
    {
        /// <summary>
        /// The eight ids from MainFormId to InformationFormId are each paired with one form type in
        /// the SSManagerComm constructor.
        /// </summary>
        public const string MainFormId = "main";
        public const string LoginFormId = "Login";
        public const string FaxOptionsFormId = "FaxOptions";
        public const string CoverPageFormId = "CoverPage";
        public const string InboxFormId = "Inbox";
        public const string AddressBookFormId = "AddressBook";
        public const string MessageDetailsFormId = "MessageDetails";
        public const string InformationFormId = "Information";

        public const string txtUsername = "txtUsername";
        public const string txtPassword = "txtPassword";
        public const string lblUserId = "lblUserId";

        public const string txtFaxNo = "txtFaxNo";
        public const string txtRecName = "txtRecName";
        public const string txtRecCo = "txtRecCo";
        public const string txtSenderName = "txtSenderName";
        public const string txtSenderCo = "txtSenderCo";
        public const string txtSubject = "txtSubject";
        public const string txtNote = "txtNote";
        public const string ddlPriority = "ddlPriority";
        public const string pnlFaxInfo = "pnlFaxInfo";
        public const string pnlSenderInfo = "pnlSenderInfo";
        public const string pnlQuickFax = "pnlQuickFax";
        public const string pnlRecipientInfo = "pnlRecipientInfo";
        public const string txtBillingCode = "txtBillingCode";
        public const string pnlFaxOptions = "pnlFaxOptions";
        public const string cbCoverPage = "cbCoverPage";

        public const string btnMessage = "btnMessage";

        public const string btnWelsaRixAB = "btnWelsaRixAB";
        public const string btnExchangeAB = "btnExchangeAB";
        public const string pnlSearch = "pnlSearch";
        public const string lblMessage = "lblMessage";
    }

    /// <summary>
    /// The address books kept in the session, as stored in clsAddressBook.Type and
    /// Session.TypeAddressBook.
    /// </summary>
    public enum AddressBookType
    {
        /// <summary>
        /// Members take the default values 0 to 5 in the order listed, so reordering them changes
        /// any stored numeric value.
        /// </summary>
        WelsaRix,
        Exchange,
        FilterWelsaRix,
        FilterExchange,
        SelectedWelsaRix,
        SelectedExchange,
    }
}
