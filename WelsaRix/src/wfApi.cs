/*
 * A hand-written SOAP proxy for the fax server's SendMessage web method, built on
 * SoapHttpClientProtocol.
 */
using System.Web.Services;
using System.Web.Services.Protocols;

namespace WelsaRix.FXAPI
{
    /// <summary>
    /// SOAP client of the fax server's web service (webservices/wfapi.asmx).
    /// </summary>
    [WebServiceBinding(Name = "wfApiSoap", Namespace = "http://tempuri.org/")]
    public class wfApi : SoapHttpClientProtocol
    {
        /// <summary>
        /// The endpoint is set per instance, so one proxy class can target any server's wfapi.asmx.
        /// </summary>
        public wfApi(string url)
        {
            Url = url;
        }

        /// <summary>
        /// Sends the fax; returns the new fax id, or the server's error text.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/SendMessage", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public string SendMessage(long userId, string senderName, string senderCompany, string subject, string note, string billingCode,
            string scheduleDate, int priority, bool onHold, bool nos, bool nof, string[] trackingKey, string[] trackingValue,
            string[] recName, string[] recCompany, string[] recFaxNo, bool[] isRaw, string[] recNotifyAdd, bool[] notifyFail,
            bool[] notifySuccess, string[] docName, string[] docPath, object[] docBytes, bool[] isMerge)
        {
            // Invoke pairs these values by position with the method's parameters, so the array
            // must list them in exactly the order of the signature. Reordering only one side sends
            // values under the wrong element names.
            object[] results = Invoke("SendMessage", new object[] { userId, senderName, senderCompany, subject, note, billingCode,
                scheduleDate, priority, onHold, nos, nof, trackingKey, trackingValue, recName, recCompany, recFaxNo, isRaw,
                recNotifyAdd, notifyFail, notifySuccess, docName, docPath, docBytes, isMerge });
            // Both outcomes come back as text, so a caller must tell a fax id from an error
            // message by its content.
            return (string)results[0];
        }
    }
}
