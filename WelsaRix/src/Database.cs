/*
 * Reads the fax server's PostgreSQL database and the Exchange contacts service for the session.
 * Each public method opens its own short-lived connection through Open, which reads the server
 * address from the configure tab at call time, so a changed profile applies to the next call. SQL
 * text goes through Command, which binds values by position as @p0, @p1 and so on. The list
 * loaders rebuild the session's DataTable from InitColumn before filling it, so each call replaces
 * the earlier result instead of appending to it.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Npgsql;

namespace WelsaRix
{
    /// <summary>
    /// Reads the fax server's database at the device profile's ServerIp ("host" or "host:port"),
    /// and the Exchange address book at its ExchangeServerUrl, into the session.
    /// </summary>
    internal class Database
    {
        /// <summary>
        /// Namespace of the Exchange Web Services types, used both in the SOAP request and to find
        /// t:Contact nodes in the reply.
        /// </summary>
        private const string ExchangeNs = "http://schemas.microsoft.com/exchange/services/2006/types";
        private SSManagerComm _mediator;

        public Database(SSManagerComm mediator)
        {
            _mediator = mediator;
        }

        /// <summary>
        /// Read anew on each access from the current device profile, so Open and LoadExchange2007AB
        /// always use the latest settings; the cast expects the tab stored under ConfigureIdVal to
        /// be a ConfigureTab.
        /// </summary>
        private ConfigureTab Configure
        {
            get { return (ConfigureTab)((Profile)_mediator.DeviceProfile).Tab[ProfileConstants.ConfigureIdVal]; }
        }

        private NpgsqlConnection Open()
        {
            string[] server = (Configure.ServerIp ?? string.Empty).Split(':');
            var builder = new NpgsqlConnectionStringBuilder
            {
                Host = server[0],
                Port = server.Length > 1 ? int.Parse(server[1]) : 5432,
                Database = "faxserver",
                Username = "faxserver",
            };
            // The caller owns the opened connection and disposes it in a using block.
            NpgsqlConnection connection = new NpgsqlConnection(builder.ConnectionString);
            connection.Open();
            return connection;
        }

        private NpgsqlCommand Command(NpgsqlConnection connection, string sql, params object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("p" + i, values[i]);
            return command;
        }

        public bool AuthenticateUser(string username, string password, ref long userId)
        {
            using (NpgsqlConnection connection = Open())
            {
                // Null arguments become empty strings so both parameters are always bound.
                // ExecuteScalar gives null when no row matches, which is read as a wrong name or
                // password.
                object id = Command(connection, "SELECT user_id FROM users WHERE username = @p0 AND password = @p1", username ?? string.Empty, password ?? string.Empty).ExecuteScalar();
                if (id == null)
                {
                    _mediator.LastError = "Invalid username or password.";
                    return false;
                }
                // userId is changed only on success. On failure it keeps the caller's value and
                // LastError holds the message.
                userId = Convert.ToInt64(id);
                return true;
            }
        }

        /// <summary>
        /// userId arrives as text, and Convert.ToInt64 throws if it is not a number. The ref values
        /// are set only when a row exists, and false leaves them untouched; a NULL column makes
        /// GetString throw.
        /// </summary>
        public bool RetrieveUserInfo(string userId, ref string name, ref string company, ref string email)
        {
            using (NpgsqlConnection connection = Open())
            using (NpgsqlDataReader reader = Command(connection, "SELECT sender_name, company, email FROM users WHERE user_id = @p0", Convert.ToInt64(userId)).ExecuteReader())
            {
                if (!reader.Read()) return false;
                name = reader.GetString(0);
                company = reader.GetString(1);
                email = reader.GetString(2);
                return true;
            }
        }

        public bool GetMessageList(long userId)
        {
            clsMessageList messages = _mediator.Session.clsMessageList;
            // The old table is replaced before the connection opens, so earlier results are gone
            // even if the query then fails.
            messages.dtMessageList = messages.InitColumn();
            using (NpgsqlConnection connection = Open())
            using (NpgsqlDataReader reader = Command(connection, "SELECT message_id, message_no, page_count, created, sender, status FROM messages WHERE user_id = @p0 ORDER BY created DESC", userId).ExecuteReader())
            {
                while (reader.Read())
                    messages.dtMessageList.Rows.Add(reader.GetInt64(0), reader.GetInt64(1), reader.GetInt16(2), reader.GetDateTime(3), reader.GetString(4), reader.GetString(5));
            }
            // Always true. Connection and query errors come out as exceptions instead.
            return true;
        }

        /// <summary>
        /// The message as MessageDetails XML, with one TransactionDetails per recipient.
        /// </summary>
        public string GetMessageDetails(long messageId)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement details = doc.CreateElement("MessageDetails");
            doc.AppendChild(details);
            using (NpgsqlConnection connection = Open())
            {
                // The page count comes from the message row and is copied into every recipient's
                // TransactionDetails.
                short pages = 0;
                using (NpgsqlDataReader reader = Command(connection, "SELECT message_no, subject, status, created, page_count FROM messages WHERE message_id = @p0", messageId).ExecuteReader())
                {
                    // An unknown message id gives null rather than an empty document; the using
                    // blocks still close the reader and the connection.
                    if (!reader.Read()) return null;
                    Append(details, "MessageNo", reader.GetInt64(0).ToString());
                    Append(details, "Subject", reader.GetString(1));
                    Append(details, "Status", reader.GetString(2));
                    // The "s" format gives a sortable yyyy-MM-ddTHH:mm:ss timestamp with no time
                    // zone.
                    Append(details, "CreatedDate", reader.GetDateTime(3).ToString("s"));
                    pages = reader.GetInt16(4);
                }
                // Transactions is always written, and stays empty when the message has no
                // recipients.
                XmlElement transactions = Append(details, "Transactions", null);
                using (NpgsqlDataReader reader = Command(connection, "SELECT fax_no, name FROM recipients WHERE message_id = @p0 ORDER BY recipient_id", messageId).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        XmlElement transaction = Append(transactions, "TransactionDetails", null);
                        Append(transaction, "FaxNo", reader.GetString(0));
                        Append(transaction, "Name", reader.GetString(1));
                        // A 3-page fax to two recipients gives two TransactionDetails, each with
                        // PageCount 3.
                        Append(transaction, "PageCount", pages.ToString());
                    }
                }
            }
            return doc.OuterXml;
        }

        /// <summary>
        /// A null text leaves the element empty so it can serve as a container. The new element is
        /// returned so children can be appended to it.
        /// </summary>
        private static XmlElement Append(XmlElement parent, string name, string text)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            if (text != null) element.InnerText = text;
            parent.AppendChild(element);
            return element;
        }

        /// <summary>
        /// The message's TIFF image, or null when it has none.
        /// </summary>
        public byte[] GetMessageByte(long messageId)
        {
            using (NpgsqlConnection connection = Open())
            {
                object bytes = Command(connection, "SELECT document FROM messages WHERE message_id = @p0", messageId).ExecuteScalar();
                // A NULL column reads as DBNull and an unknown id as null. The as cast turns both
                // into null.
                return bytes as byte[];
            }
        }

        public bool LoadWelsaRixAB(string userId, string search)
        {
            clsAddressBook book = _mediator.Session.clsWelsaRixAB;
            // Ids get a W prefix, as Exchange entries get E in LoadExchange2007AB, so rows from
            // the two books can be told apart.
            book.dtAddressBook = book.InitColumn();
            // The search is wrapped in % for a case-insensitive substring match on either name. A
            // null search gives "%%" and matches every entry, and a % or _ typed by the user also
            // acts as a wildcard.
            using (NpgsqlConnection connection = Open())
            using (NpgsqlDataReader reader = Command(connection,
                "SELECT address_id, fax_no, company_name, display_name, is_raw FROM address_book WHERE user_id = @p0 AND (display_name ILIKE @p1 OR company_name ILIKE @p1) ORDER BY display_name",
                Convert.ToInt64(userId), "%" + search + "%").ExecuteReader())
            {
                while (reader.Read())
                    book.dtAddressBook.Rows.Add("W" + reader.GetInt64(0), reader.GetString(1), reader.GetString(2), reader.GetString(3), reader.GetBoolean(4));
            }
            book.TotalRowShow = book.dtAddressBook.Rows.Count;
            return true;
        }

        /// <summary>
        /// Reads the contacts with a business fax number from the Exchange server's web service.
        /// </summary>
        public bool LoadExchange2007AB()
        {
            clsAddressBook book = _mediator.Session.clsExchangeAddressBook;
            book.dtAddressBook = book.InitColumn();
            // A Shallow FindItem on the distinguished contacts folder asks for all properties of
            // the items directly in the mailbox's Contacts folder.
            string request =
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:t=\"" + ExchangeNs + "\">" +
                "<soap:Body><FindItem xmlns=\"http://schemas.microsoft.com/exchange/services/2006/messages\" Traversal=\"Shallow\">" +
                "<ItemShape><t:BaseShape>AllProperties</t:BaseShape></ItemShape>" +
                "<ParentFolderIds><t:DistinguishedFolderId Id=\"contacts\"/></ParentFolderIds>" +
                "</FindItem></soap:Body></soap:Envelope>";
            // UploadData sends a POST. The reply is decoded as UTF-8 whatever charset the server
            // declares.
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                XmlDocument response = new XmlDocument();
                response.LoadXml(Encoding.UTF8.GetString(client.UploadData(Configure.ExchangeServerUrl, Encoding.UTF8.GetBytes(request))));
                XmlNamespaceManager ns = new XmlNamespaceManager(response.NameTable);
                ns.AddNamespace("t", ExchangeNs);
                // Only contacts with a BusinessFax entry become rows, so the book lists only
                // entries that can be faxed.
                foreach (XmlNode contact in response.SelectNodes("//t:Contact", ns))
                {
                    XmlNode fax = contact.SelectSingleNode("t:PhoneNumbers/t:Entry[@Key='BusinessFax']", ns);
                    if (fax == null) continue;
                    // CompanyName may be absent and becomes empty, while ItemId and DisplayName
                    // are expected on every contact. Exchange entries are always stored as not
                    // raw.
                    book.dtAddressBook.Rows.Add("E" + contact.SelectSingleNode("t:ItemId/@Id", ns).Value, fax.InnerText,
                        contact.SelectSingleNode("t:CompanyName", ns)?.InnerText ?? string.Empty,
                        contact.SelectSingleNode("t:DisplayName", ns).InnerText, false);
                }
            }
            book.TotalRowShow = book.dtAddressBook.Rows.Count;
            return true;
        }
    }
}
