/*
 * Turns the request XML text from the device into a Request. Unless merging is switched off, it
 * also merges the posted form into the form with the same id held by the given FormsManager. The
 * stored form is changed in place, and the returned Request still carries the posted form.
 */
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Runtime.InteropServices;

namespace obleVex
{
	[System.Runtime.InteropServices.ComVisible(false)]
    public class RequestManager
    {
        /// <summary>
        /// Built once per manager and reused for every request.
        /// </summary>
        XmlSerializer _serializer = new XmlSerializer(typeof(Request));
        UTF8Encoding _encoding = new UTF8Encoding(false);
        
        public RequestManager()
        {
            TurnMergeOff = false;
        }

        /// <summary>
        /// Malformed XML makes Deserialize throw, and nothing here catches it, so the exception
        /// reaches the caller. The merge is skipped when formsManagerObj is null, when the request
        /// has no form, or when TurnMergeOff is true. If no stored form matches the posted id, the
        /// request is returned unmerged.
        /// </summary>
        public virtual Request LoadRequest(string strReq, FormsManager formsManagerObj)
        {
            // Deserialize body of the request into a Request class object.
			Request requestObj = (Request)_serializer.Deserialize(new StringReader(strReq));

            if (formsManagerObj != null && requestObj.RequestForm != null && !TurnMergeOff)
            {
                // Merge 
                //Search form in FormManager
                Form formObj = formsManagerObj.SearchForm(requestObj.RequestForm.Id);
                if (formObj != null)
                {
                    formObj.Merge(requestObj.RequestForm);
                }
            }
            #region VERY-IMPORTANT Comment : What we mean by Merge.

            /* When the connector gets a ckecked out form from FM,
             * The connector will store this form.
             * Then the device will send its fml updates to 
             * the connector. Merge will merge the connector form with
             * the client fml (i.e. device control values). Merging means
             * that the connector will add the values from client fml to 
             * the connector form and modify the properties if required (i.e.
             * the value for the a control  might have changed etc.
             * Finally the connector will return an intermediate form (created
             * using changes only). This form will be a partially filled form and will contain
             * modifications or additions made in this interaction by vendor connector code.
             */

            #endregion
        	return requestObj;
        }

        public virtual bool TurnMergeOff { get; set; }
    }

}
