/*
 * Builds the response XML string for the device from a form, sending either the whole form or only
 * its changes. One Response, one intermediate Form, one memory stream and one writer are created
 * per manager and reused on every call. For that reason the stream is emptied at the start of each
 * call. The connector object given to the constructor supplies the images path and the publishing
 * source used for the image files node.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Runtime.InteropServices;

namespace obleVex
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ResponseManager
	{
		MemoryStream _memStream;
		XmlSerializer _serializer;
		UTF8Encoding _encoding;
		Response _responseObj;
		Form _intermediateForm;
		XmlSerializerNamespaces _serializerNamespace;
		TextWriter _txtWriter;
		ShareScanManagerComm _managerComm;

		public ResponseManager(ShareScanManagerComm managerComm)
		{
			if (managerComm == null)
				throw new Exception("ResponseManager: managerComm cannot be null.");
			_managerComm = managerComm;

			_memStream = new MemoryStream();
			_serializer = new XmlSerializer(typeof(Response));
			_encoding = new UTF8Encoding(false);
			_responseObj = new Response();
			_intermediateForm = new Form();
			_serializerNamespace = new XmlSerializerNamespaces();
			_txtWriter = new StreamWriter(_memStream);

			_serializerNamespace.Add("", "");
		}

		/// <summary>
		/// Call this function if you want to send the Response
		/// </summary>
		/// <param name="formtoClient">Form to return to client</param>
		/// <param name="sendChangesOnly">Send only the changes of the form</param>
		public virtual string CreateResponse(Form formtoClient, bool sendChangesOnly)
		{
			// Every call targets the same intermediate form object, which later steps fill or
			// replace with null.
			_responseObj.ResponseForm = _intermediateForm;
			// Truncating and rewinding drops the previous response's bytes; without this, each
			// result would also contain the earlier responses.
			_memStream.SetLength(0);
			_memStream.Position = 0;
			// Case choice: a form with sendChangesOnly false is cloned and copied in full. A form
			// with sendChangesOnly true sends only GetChanges, or no form when that returns null.
			// A null form always produces a response with no form.
			if (formtoClient != null && !sendChangesOnly)
			{
				// Send the complete form to device
				((Form)formtoClient.CloneForResponse()).CopyToForResponse(_responseObj.ResponseForm);
			}
			else if (formtoClient != null && sendChangesOnly != false)
			{
				Form changesForm = formtoClient.GetChanges();
				if (changesForm != null)
					changesForm.CopyToForResponse(_responseObj.ResponseForm);
				else
					_responseObj.ResponseForm = null;
			}
			else
				_responseObj.ResponseForm = null;

			// The image files node is only attached when a form is being sent.
			if (_responseObj.ResponseForm != null)
			    _responseObj.ResponseForm.ImageFilesNode = ImageFiles.CreateFmlNode(_responseObj.ResponseForm, ConnectorInfo.GetImagesPath(_managerComm.GetType()),
                    _managerComm.DataPublishing.Publishing);
            
			_serializer.Serialize(_txtWriter, _responseObj, _serializerNamespace);
			// The bytes written to the memory stream are decoded as UTF-8 into the returned
			// string.
			return _encoding.GetString(_memStream.ToArray());

		}
	}

}
