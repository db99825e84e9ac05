/*
 * Drives whole device sessions through Program.Post, checking the XML or message text each handler
 * returns. Program.CreateDevice builds a device from the shared profiles XML. A session opens with
 * PostScan_Get on the main form, which answers with the Login form. Later requests then depend on
 * the state left by earlier ones: the logged-in user, the loaded main form and the chosen
 * recipient. Some tests also check the fax server's PostgreSQL database and the scan files in the
 * temp folder.
 */
using System;
using System.IO;
using HostExample;
using Npgsql;
using WelsaRix;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Device sessions against the fax server stand-in (stubs/start-faxserver.sh).</summary>
    public class DeviceTests
    {
        /// <summary>
        /// Read once for the whole test run from data\profiles.xml in the test output folder; tests
        /// that need other settings edit a copy of this text.
        /// </summary>
        internal static readonly string Profiles = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "profiles.xml"));

        /// <summary>
        /// Returns only the response text from Program.Post; the success flag it sets is not
        /// checked.
        /// </summary>
        internal static string Post(MainControl control, string request)
        {
            bool ok;
            return Program.Post(control, request, out ok);
        }

        /// <summary>
        /// Builds the Login form's next_Click request with both text boxes filled in. The values
        /// are pasted into the XML unescaped, so they must not contain quotes or angle brackets.
        /// </summary>
        static string Login(string user, string password, string profiles = null)
        {
            return "<request id=\"next_Click\" target=\"main\"><form id=\"Login\"><controls><textbox id=\"txtUsername\" text=\"" + user +
                "\" /><textbox id=\"txtPassword\" text=\"" + password + "\" /></controls></form></request>";
        }

        /// <summary>
        /// The device must receive PostScan_Get before the login request, because the Login form
        /// only exists after that first call.
        /// </summary>
        static MainControl LoggedIn()
        {
            MainControl control = Program.CreateDevice(Profiles);
            Post(control, "<request id=\"PostScan_Get\"><form id=\"main\" /></request>");
            Post(control, Login("alice", "secret"));
            return control;
        }

        [Fact]
        public void Login_checks_the_password_against_the_user_table()
        {
            MainControl control = Program.CreateDevice(Profiles);
            Assert.Contains("id=\"Login\"", Post(control, "<request id=\"PostScan_Get\"><form id=\"main\" /></request>"));
            // A wrong password returns the message text itself instead of a form.
            Assert.Equal("Invalid username or password.", Post(control, Login("alice", "wrong")));
            // After a successful login, the user's id from the user table sits in the hidden
            // lblUserId label.
            Assert.Contains("id=\"lblUserId\" x=\"0\" y=\"0\" width=\"0\" height=\"0\" visible=\"False\" text=\"1\"", Post(control, Login("alice", "secret")));
        }

        [Fact]
        public void No_login_mode_uses_the_profile_user()
        {
            // The exact attribute text must appear in profiles.xml; if it doesn't, Replace changes
            // nothing and the test fails. The password is stored encrypted with the MEDIUM type,
            // as the profile expects.
            string profiles = Profiles.Replace("cbNoLogin=\"false\" txtUUsername=\"\" txtUPassword=\"\"",
                "cbNoLogin=\"true\" txtUUsername=\"bob\" txtUPassword=\"" + aldeNexEncryption.Encryption.GetInstance().EncryptString("hunter2", aldeNexEncryption.Encryption.EncType.MEDIUM) + "\"");
            MainControl control = Program.CreateDevice(profiles);
            Post(control, "<request id=\"PostScan_Get\"><form id=\"main\" /></request>");
            // In no-login mode, loading the Login form signs in the profile's user (id 2) without
            // any credentials being posted.
            Assert.Contains("visible=\"False\" text=\"2\"", Post(control, "<request id=\"Form_Load\" target=\"Login\"><form id=\"Login\" /></request>"));
        }

        [Fact]
        public void Main_page_shows_the_sender_and_priorities()
        {
            string main = Post(LoggedIn(), "<request id=\"Form_Load\" target=\"main\"><form id=\"main\" /></request>");
            Assert.Contains("text=\"Alice Archer\"", main);
            Assert.Contains("text=\"Archer Ltd\"", main);
            // Each priority item carries its display text and a numeric tag; this item has text
            // High and tag 70.
            Assert.Contains("text=\"High\" tag=\"70\"", main);
        }

        [Fact]
        public void Options_are_kept_and_a_missing_fax_number_is_caught()
        {
            MainControl control = LoggedIn();
            Post(control, "<request id=\"Form_Load\" target=\"main\"><form id=\"main\" /></request>");
            // Pressing next with no recipient returns the validation text instead of moving to the
            // Information form.
            Assert.Equal("Please insert recipient fax no or select from address book.",
                Post(control, "<request id=\"next_Click\" target=\"Information\"><form id=\"main\" /></request>"));
            Assert.Contains("id=\"FaxOptions\"", Post(control, "<request id=\"btnFaxOptions_Click\" target=\"FaxOptions\"><form id=\"main\" /></request>"));
            // The saved options come from a prepared request file; a successful save returns to
            // the main form.
            Assert.Contains("id=\"main\"", Post(control, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "requests", "14_options_save.xml"))));
            Assert.Contains("id=\"CoverPage\"", Post(control, "<request id=\"btnCoverPage_Click\" target=\"CoverPage\"><form id=\"main\" /></request>"));
            Assert.Contains("id=\"main\"", Post(control, "<request id=\"save_Click\" target=\"main\"><form id=\"CoverPage\"><controls><checkbox id=\"cbCoverPage\" checked=\"True\" /></controls></form></request>"));
        }

        [Fact]
        public void Address_books_list_search_and_exchange()
        {
            MainControl control = LoggedIn();
            Post(control, "<request id=\"btnAddressBook_Click\" target=\"AddressBook\"><form id=\"main\" /></request>");
            string book = Post(control, "<request id=\"Form_Load\" target=\"AddressBook\"><form id=\"AddressBook\" /></request>");
            Assert.Contains("Carol Clerk", book);
            Assert.Contains("Dan Dealer", book);
            // This contact is not in the book that loads first.
            Assert.DoesNotContain("Erin East", book);
            string found = Post(control, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "requests", "08_addressbook_search.xml")));
            Assert.DoesNotContain("Dan Dealer", found);
            // Switching to the exchange book lists only contacts that have a fax number.
            string exchange = Post(control, "<request id=\"btnExchangeAB_Click\" target=\"AddressBook\"><form id=\"AddressBook\" /></request>");
            Assert.Contains("Frank Field", exchange);
            Assert.DoesNotContain("No Fax Person", exchange);
        }

        [Fact]
        public void Inbox_lists_messages_and_shows_details_with_page_images()
        {
            MainControl control = LoggedIn();
            Post(control, "<request id=\"btnInbox_Click\" target=\"Inbox\"><form id=\"main\" /></request>");
            string inbox = Post(control, "<request id=\"Form_Load\" target=\"Inbox\"><form id=\"Inbox\" /></request>");
            Assert.Contains("text=\"9001\"", inbox);
            // Finds the message button whose tag is 1; the button id is then sent as controlId so
            // the click handler knows which message was chosen.
            string button = System.Text.RegularExpressions.Regex.Match(inbox, "id=\"(btnMsgNo\\d+)\"[^>]* tag=\"1\"").Groups[1].Value;
            Post(control, "<request id=\"BtnMessage_Click\" target=\"MessageDetails\" controlId=\"" + button + "\"><form id=\"Inbox\" /></request>");
            string details = Post(control, "<request id=\"Form_Load\" target=\"MessageDetails\"><form id=\"MessageDetails\" /></request>");
            Assert.Contains("Quarterly report", details);
            Assert.Contains("<picturebox", details);
            // The page image is sent inline as base64; /9j/ is how JPEG data begins once
            // base64-encoded.
            Assert.Contains("<file id=\"1-0.jpg\" data=\"/9j/", details);
        }

        [Fact]
        public void Send_posts_the_scanned_document_and_keeps_the_fax_id()
        {
            MainControl control = LoggedIn();
            Post(control, "<request id=\"Form_Load\" target=\"main\"><form id=\"main\" /></request>");
            Post(control, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "requests", "22_send.xml")));
            string information = Post(control, "<request id=\"Form_Load\" target=\"Information\"><form id=\"Information\" /></request>");
            // Takes the text after the 8-character prefix "Fax id: " up to the next quote, which
            // is the numeric id.
            string id = information.Substring(information.IndexOf("Fax id: ") + 8).Split('"')[0];
            using (var connection = new NpgsqlConnection("Host=127.0.0.1;Port=54329;Database=faxserver;Username=faxserver"))
            {
                connection.Open();
                // A row with this id, the subject from the send request and a stored document
                // shows the send reached the server.
                var command = new NpgsqlCommand("SELECT subject FROM messages WHERE message_id = @id AND document IS NOT NULL", connection);
                command.Parameters.AddWithValue("id", long.Parse(id));
                Assert.Equal("Signed contract", command.ExecuteScalar());
            }
            // Removing the scanned image that the send request refers to makes the second send
            // fail, and the Information form then shows the failure text.
            File.Delete(Path.Combine(Path.GetTempPath(), "welsarix-scans", "norviNexScannedImage_1.tif"));
            Post(control, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "requests", "22_send.xml")));
            Assert.Contains("The fax could not be sent.", Post(control, "<request id=\"Form_Load\" target=\"Information\"><form id=\"Information\" /></request>"));
        }

        /// <summary>
        /// Succeeds for the document named second.tif and fails for every other document name.
        /// </summary>
        class SecondDocumentOnly : obleVex.FinalDocumentProcess
        {
            public SecondDocumentOnly(obleVex.ShareScanManagerComm parent) : base(parent) { }
            public override bool ProcessDocument(string documentName, obleVex.Form infoForm, obleVex.DocumentProcessType docProcessType)
            {
                return documentName == "second.tif";
            }
        }

        [Fact]
        public void Processing_fails_when_an_earlier_document_fails()
        {
            MainControl control = Program.CreateDevice(Profiles);
            // ShareScanManagerComm is a non-public instance property on MainUserControl, so it is
            // read by reflection. If the property is renamed, GetProperty returns null and the
            // test throws.
            var comm = (obleVex.ShareScanManagerComm)typeof(obleVex.MainUserControl).GetProperty("ShareScanManagerComm",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(control);
            comm.Publishing.FinalDocuments.Add("second.tif");
            // Although second.tif itself succeeds, BeginProcessing must still return false when a
            // document before it has failed.
            Assert.False(new SecondDocumentOnly(comm).BeginProcessing(null, obleVex.DocumentProcessType.ProcessFinalDocument));
        }
    }
}
