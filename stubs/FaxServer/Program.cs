/*
 * Stand-in for the fax server's web service. Listens on the prefix given as first argument
 * (e.g. http://127.0.0.1:8089/) and answers:
 *   POST webservices/wfapi.asmx  SOAP SendMessage: stores the fax as a message of the user in the
 *                                database and replies with its new id, or with an error text;
 *   POST ews/exchange.asmx       the Exchange FindItem request for contacts, from the contacts table.
 * The second argument is the Npgsql connection string of the stand-in database.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Xml.Linq;
using Npgsql;

namespace FaxServer
{
    public static class Program
    {
        static string _connectionString;

        public static void Main(string[] args)
        {
            _connectionString = args[1];
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            Console.WriteLine("Fax server stand-in listening on " + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string reply;
                try
                {
                    XDocument request = XDocument.Load(context.Request.InputStream);
                    reply = context.Request.Url.AbsolutePath.EndsWith("exchange.asmx", StringComparison.OrdinalIgnoreCase)
                        ? FindContacts() : SendMessage(request);
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = 500;
                    reply = ex.Message;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static NpgsqlCommand Command(NpgsqlConnection connection, string sql, params object[] values)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("p" + i, values[i] ?? (object)DBNull.Value);
            return command;
        }

        static string SendMessage(XDocument request)
        {
            XElement call = request.Descendants().First(e => e.Name.LocalName == "SendMessage");
            Func<string, string> value = name => call.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value ?? string.Empty;
            Func<string, List<XElement>> items = name => call.Elements().Where(e => e.Name.LocalName == name).SelectMany(e => e.Elements()).ToList();

            long userId = long.Parse(value("userId"));
            List<string> faxNumbers = items("recFaxNo").Select(e => e.Value).ToList();
            List<string> names = items("recName").Select(e => e.Value).ToList();
            List<string> companies = items("recCompany").Select(e => e.Value).ToList();
            byte[] document = items("docBytes").Where(e => e.Value.Length > 0).Select(e => Convert.FromBase64String(e.Value)).LastOrDefault();

            string result;
            using (NpgsqlConnection connection = new NpgsqlConnection(_connectionString))
            {
                connection.Open();
                if (Command(connection, "SELECT 1 FROM users WHERE user_id = @p0", userId).ExecuteScalar() == null)
                    result = "Error: unknown user " + userId;
                else if (faxNumbers.Count == 0)
                    result = "Error: no recipient";
                else
                {
                    long id = (long)Command(connection,
                        "INSERT INTO messages (user_id, subject, note, sender, billing_code, priority, page_count, document) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7) RETURNING message_id",
                        userId, value("subject"), value("note"), value("senderName"), value("billingCode"),
                        int.Parse(value("priority")), (short)PageCount(document), document).ExecuteScalar();
                    Command(connection, "UPDATE messages SET message_no = message_id WHERE message_id = @p0", id).ExecuteNonQuery();
                    for (int i = 0; i < faxNumbers.Count; i++)
                        Command(connection, "INSERT INTO recipients (message_id, name, company, fax_no) VALUES (@p0, @p1, @p2, @p3)",
                            id, i < names.Count ? names[i] : "", i < companies.Count ? companies[i] : "", faxNumbers[i]).ExecuteNonQuery();
                    result = id.ToString();
                }
            }
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                "<SendMessageResponse xmlns=\"http://tempuri.org/\"><SendMessageResult>" + SecurityElement.Escape(result) +
                "</SendMessageResult></SendMessageResponse></soap:Body></soap:Envelope>";
        }

        static int PageCount(byte[] document)
        {
            if (document == null) return 0;
            using (Image image = Image.FromStream(new MemoryStream(document)))
                return image.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);
        }

        /// <summary>
        /// Ignores the request body and returns every contact in the table, whatever folder,
        /// traversal or shape the FindItem names. Exchange Web Services answers the request as
        /// posted, for the authenticated mailbox only.
        /// </summary>
        static string FindContacts()
        {
            XNamespace t = "http://schemas.microsoft.com/exchange/services/2006/types";
            XNamespace m = "http://schemas.microsoft.com/exchange/services/2006/messages";
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            XElement items = new XElement(t + "Items");
            using (NpgsqlConnection connection = new NpgsqlConnection(_connectionString))
            {
                connection.Open();
                // ItemId carries only the numeric row id, whereas Exchange gives an opaque Id
                // string together with a ChangeKey attribute.
                using (NpgsqlDataReader reader = Command(connection, "SELECT contact_id, display_name, company_name, business_fax FROM contacts ORDER BY display_name").ExecuteReader())
                    while (reader.Read())
                        items.Add(new XElement(t + "Contact",
                            new XElement(t + "ItemId", new XAttribute("Id", reader.GetInt64(0))),
                            new XElement(t + "DisplayName", reader.GetString(1)),
                            new XElement(t + "CompanyName", reader.GetString(2)),
                            reader.IsDBNull(3) ? null : new XElement(t + "PhoneNumbers",
                                new XElement(t + "Entry", new XAttribute("Key", "BusinessFax"), reader.GetString(3)))));
            }
            // The FindItemResponseMessage carries no ResponseClass attribute and no ResponseCode
            // element, unlike Exchange Web Services, which puts both on each response message.
            return new XDocument(new XElement(soap + "Envelope", new XElement(soap + "Body",
                new XElement(m + "FindItemResponse", new XElement(m + "ResponseMessages", new XElement(m + "FindItemResponseMessage",
                    new XElement(m + "RootFolder", items))))))).ToString();
        }
    }
}
