/*
 * Base class that a connector derives from to exchange data with the host manager. The constructor
 * creates the request, response, profiles, forms and final document managers, and passes this
 * object to those that need it. Post drives each device exchange: the request text is parsed and
 * merged into the stored form, FormsManager.HandleEvent picks the output form, and ResponseManager
 * turns that form into response text. Initialize loads the device profile XML, and
 * MaintainSession(false) clears the stored forms. Most accessors throw and log when their backing
 * object is missing, and the Fire_ methods forward events to the parent control.
 */
using System;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace obleVex
{
	[ComVisible(false)]
    public abstract class ShareScanManagerComm
    {
        /// <summary>
        /// The trace source type is stored in a data slot of the thread that runs this constructor.
        /// The managers are created afterwards; ResponseManager, FormsManager and
        /// FinalDocumentProcess each receive this object.
        /// </summary>
        public ShareScanManagerComm(MainUserControl parent)
        {
            // A new slot is allocated on each construction and assigned to the static fields for
            // the constructing thread.
            localSlotForTracing = System.Threading.Thread.AllocateDataSlot();
            LocalSlotForTraceSourceType = System.Threading.Thread.AllocateDataSlot();
            System.Threading.Thread.SetData(LocalSlotForTraceSourceType, 
                ConnectorInfo.GetTraceSourceType(this.GetType().Assembly));
            Parent = parent;
            _bMaintainSession = false;
            _aldeNexDataPub = null;
            this.RequestManager = new RequestManager();
            this.ResponseManager = new ResponseManager(this);
            this.ProfilesManager = new ProfilesManager();
            this.FormsManager = new FormsManager(this);
            this.FinalDocumentProcess = new FinalDocumentProcess(this);
        }

        #region Protected Members
        // The parent class - a way back to base class from the ShareScanManagerComm class.
        private MainUserControl _parent;
        // Forms Manager object holds the forms for the connector
        private FormsManager _formsManager;
		// Profiles Manager object, manages all profiles of the connector
        private ProfilesManager _profilesManager;
		// Request Manager, deserializes client's fml into object for connector code to access.
        private RequestManager _requestManager;
        private ResponseManager _responseManager;
        private FinalDocumentProcess _docProcess;
        private string _strLastError = string.Empty;
        /// <summary>
        /// Null until the internal DataPublishing setter runs; the Publishing, Credentials and
        /// DocumentServicePublishing getters throw while it is null.
        /// </summary>
        private calvaRex.DataPublishing _aldeNexDataPub;
        /// <summary>
        /// Read through IsMaintainSession. Initialize resets it to false, and MaintainSession sets
        /// it.
        /// </summary>
        private bool _bMaintainSession;

        #endregion

        #region Accessible Interface
        /// <summary>
        /// Loads the device profile through DeviceProfileXml, which logs and rethrows when the XML
        /// cannot be read or holds no profile. Session keeping is reset to off. The method returns
        /// true whenever no exception is thrown.
        /// </summary>
        public virtual bool Initialize(string deviceProfileXml)
        {
            DeviceProfileXml = deviceProfileXml;
            _bMaintainSession = false;
            return true;
        }

        /// <summary>
        /// Accepts any property, leaves propertyValue unchanged and returns true; a derived
        /// connector can override it to supply values.
        /// </summary>
        public virtual bool GetProperty(SDKProperties propertyType, ref object propertyValue)
        {
            return true;
        }

        /// <summary>
        /// Stores nothing and returns true for every property unless overridden.
        /// </summary>
        public virtual bool SetProperty(SDKProperties propertyType, object propertyValue)
        {
            return true;
        }

        /// <summary>
        /// Returns HandleEvent's result. The response text is built only when that result is true;
        /// otherwise sdkResponse is an empty string. The sendChangesOnly flag from HandleEvent is
        /// passed on to CreateResponse, so when it is true only the form's changes are sent. Any
        /// exception is logged to an attached debugger, sdkResponse is set to empty and the
        /// exception is rethrown unchanged.
        /// </summary>
        public virtual bool Post(object clientRequest, ref object sdkResponse)
        {
            try
            {
				// De-serializes the FML xml into a FML object.
                Request requestObj = this.RequestManager.LoadRequest((string)clientRequest, this.FormsManager);

                // The following change is required until the product generates screen names
                if ((String.Compare(requestObj.Id, "PreScan_Get", false) == 0) ||
                    (String.Compare(requestObj.Id, "PostScan_Get", false) == 0) ||
                    (String.Compare(requestObj.Id, "OffLineProcessing_Get", false) == 0))
                {
                    System.Threading.Thread.SetData(LocalSlotForTraceSourceType, 
                        ConnectorInfo.GetTraceSourceType(this.GetType().Assembly));
                }

                bool sendChangesOnly = false;
                Form clientOutputForm = null;
				
				// Perform the actual action based on the request. This is the state machine of the
				// connector.
                bool retVal = this.FormsManager.HandleEvent(requestObj,
                                        out clientOutputForm, out sendChangesOnly);

                // Create a response (client fml xml)
                sdkResponse = string.Empty;
                if (retVal != false)
                    sdkResponse = this.ResponseManager.CreateResponse(clientOutputForm, sendChangesOnly);
                else
                    sdkResponse = string.Empty;
                return retVal;
            }
            catch(Exception err)
            {
                // Debugger.Log only delivers the message when a debugger is attached.
                System.Diagnostics.Debugger.Log(0, "Error", err.Message);
                sdkResponse = string.Empty;
                throw;
            }
        }

        /// <summary>
        /// Passing false clears every form held by FormsManager; passing true only records the
        /// flag. Always returns true.
        /// </summary>
        public virtual bool MaintainSession(bool maintainValue)
        {
            _bMaintainSession = maintainValue;
            if (_bMaintainSession == false)
            {
                // Logout
                _bMaintainSession = false;
                this.FormsManager.Clear();
            }
            return true;
        }

        /// <summary>
        /// A null exception is ignored. Otherwise the exception is traced at Info level and its
        /// message replaces any earlier LastError.
        /// </summary>
        public virtual void LogException(Exception exp)
        {
            if (exp == null)
                return;
			
			// SDKTrace is part of the SDK and might not be initialized when exceptions
			// are thrown the first thing after the SDK is loaded. This might especially happen for exceptions thrown by the constructors.
            SDKTrace.WriteLineSDK(exp,System.Diagnostics.TraceLevel.Info);

            LastError = exp.Message.ToString();
        }

        // ShareScanManagerComm data members and properties
        // Device properties are from the device profile
        public virtual ProfileBase DeviceProfile
        {
            get
            {
                return this.ProfilesManager.DeviceProfile;
            }
        }

        /// <summary>
        /// Write-only; the device profile is read back through DeviceProfile. Failures are logged
        /// and rethrown with their original stack.
        /// </summary>
        public virtual string DeviceProfileXml
        {
            set
            {
                try
                {
                    this.ProfilesManager.DeviceProfileXml = value;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Replaces all profiles from XML. Unlike DeviceProfileXml, it does not choose a device
        /// profile and does not require at least one profile.
        /// </summary>
        public virtual string ProfilesXml
        {
            set
            {
                try
                {
                    this.ProfilesManager.ProfilesXml = value;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Uses the same empty-namespace mapping as the other serializers, so the output has no xsi
        /// or xsd declarations. A new serializer is built on every read.
        /// </summary>
        public virtual string ConnectorServicesXml
        {
            get
            {
                StringWriter swConnServices = new StringWriter();
                XmlSerializer xmlSerializer;
                xmlSerializer = new XmlSerializer(typeof(ConnectorServices));
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add("", "");
                xmlSerializer.Serialize(swConnServices, ConnectorServices, namespaces);
                string strConnectorServices = swConnServices.ToString();
                swConnServices.Close();
                return strConnectorServices;
            }
            // Only code in this assembly can set it. The parsed object replaces ConnectorServices,
            // and malformed XML throws out of the setter unlogged.
            internal set
            {
                StringReader swConnServices = new StringReader(value);
                XmlSerializer xmlSerializer;
                xmlSerializer = new XmlSerializer(typeof(ConnectorServices));
                ConnectorServices connServicesObj = (ConnectorServices)xmlSerializer.Deserialize(swConnServices);
                swConnServices.Close();
                ConnectorServices = connServicesObj;
            }
        }

        public virtual ConnectorServices ConnectorServices { get; private set; }
        /// <summary>
        /// The manager accessors that follow share one pattern: a missing backing object raises an
        /// exception that is caught locally only to pass it to LogException, then rethrown, so
        /// callers get an exception rather than null.
        /// </summary>
        public virtual FinalDocumentProcess FinalDocumentProcess
        {
            get
            {
                try
                {
                    if (_docProcess == null)
                        throw new Exception("Property Not Set: FinalDocumentProcess");
                    return _docProcess;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
            protected set { _docProcess = value; }
        }
        /// <summary>
        /// Set only by the constructor, so a null parent passed there makes every later read of
        /// Parent throw.
        /// </summary>
        public virtual MainUserControl Parent
        {
            get
            {
                try
                {
                    if (_parent == null)
                        throw new Exception("Property Not Set: Parent");
                    return _parent;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
            private set { _parent = value; }
        }
        public virtual FormsManager FormsManager
        {
            get
            {
                try
                {
                    if (_formsManager == null)
                        throw new Exception("Property Not Set: FormsManager");
                    return _formsManager;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
            protected set { _formsManager = value; }
        }
        public virtual ProfilesManager ProfilesManager
        {
            get
            {
                try
                {
                    if (_profilesManager == null)
                        throw new Exception("Property Not Set: ProfilesManager");
                    return _profilesManager;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
            protected set { _profilesManager = value; }
        }
        public virtual RequestManager RequestManager
        {
            get
            {
                try
                {
                    if (_requestManager == null)
                        throw new Exception("Property Not Set: RequestManager");
                    return _requestManager;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
            protected set { _requestManager = value; }
        }
        public virtual ResponseManager ResponseManager
        {
            get
            {
                try
                {
                    if (_responseManager == null)
                        throw new Exception("Property Not Set: ResponseManager");
                    return _responseManager;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
            protected set { _responseManager = value; }
        }

        /// <summary>
        /// This might be null at PreScan. Using "Fire" to publish errors.
        /// </summary>
        internal calvaRex.DataPublishing DataPublishing
        {
            get
            {
                return _aldeNexDataPub;
            }
            // A publishing object whose Publishing member is not null also stores its tracing
            // object in the current thread's tracing slot. Setting null, or an object without
            // Publishing, leaves that slot as it was.
            set
            {
                _aldeNexDataPub = value;
                if ((_aldeNexDataPub != null) && (_aldeNexDataPub.Publishing != null))
                    System.Threading.Thread.SetData(localSlotForTracing, _aldeNexDataPub.Publishing.Tracing);
            }
        }

        /// <summary>
        /// Publishing, Credentials and DocumentServicePublishing each throw and log while
        /// DataPublishing is null.
        /// </summary>
        public virtual calvaRex.IPublishing Publishing
        {
            get
            {
                try
                {
                    if (this.DataPublishing == null)
                        throw new Exception("Data Publishing instance not set");
                    return this.DataPublishing.Publishing;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
        }

        public virtual calvaRex.ICredentials Credentials
        {
            get
            {
                try
                {
                    if (this.DataPublishing == null)
                        throw new Exception("Data Publishing interface not set");
                    return this.DataPublishing.Credentials;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
        }

        public virtual calvaRex.IDocumentServicePublishing DocumentServicePublishing
        {
            get
            {
                try
                {
                    if (this.DataPublishing == null)
                        throw new Exception("Data Publishing interface not set");
                    return this.DataPublishing.DocumentServicePublishing;
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw;
                }
            }
        }

        public virtual bool IsMaintainSession
        {
            get
            {
                return _bMaintainSession;
            }
        }

        public virtual string LastError
        {
            get
            {
                // Never returns null: a null or empty message reads as an empty string.
                if (!string.IsNullOrEmpty(_strLastError))
                    return _strLastError;
                return string.Empty;
            }
            set
            {
                _strLastError = value;
            }
        }


        public virtual License License
        {
            get;
            internal set;
        }
        #endregion

        #region SDK Internal Members
        // Declare a thread-relative data slot. This slot holds an instance of the trace object
        // which will go back to the right instance of the connector.
        [ThreadStatic]
        internal static LocalDataStoreSlot localSlotForTracing;

        #region Public Parent Interface to generate events
        #region CreateFinalDocument
        /// <summary>
        /// Incoming to Connector when CreateFinalDocument is invoked from MainUserControl
        /// </summary>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public virtual int Fire_CreateFinalDocument(ref string errorMsg)
        {
            // Forwards to the parent control and returns its result code. The base Parent getter
            // throws and logs instead of returning null, so -1 is returned only when an override
            // of Parent returns null. The other Fire_ methods below follow the same rule.
            if (Parent != null)
                return Parent.Fire_CreateFinalDocument(ref errorMsg);
            else
                return -1;
        }  
        #endregion CreateFinalDocument

        #region DeleteFile
        public virtual int Fire_DeleteFile(ref string errorMsg, string fileName)
        {
            if (Parent != null)
                return Parent.Fire_DeleteFile(ref errorMsg, fileName);
            else
                return -1;
        }
        #endregion DeleteFile

        #region GetScanJobInfo
        /// <summary>
        /// Returns the Scan Job Information to connector at the final document state.
        /// This should only be fired immediately after Connector.Request.Target = "DocumentServices.GetScanJobInfo"
        /// </summary>
        /// <param name="errorMsg">
		/// Contains the status for the action
		/// </param>
        public virtual int Fire_GetScanJobInfo(ref string errorMsg)
        {
            if (Parent != null)
                return Parent.Fire_GetScanJobInfo(ref errorMsg);
            else
                return -1;
        }
        #endregion GetScanJobInfo

        #region ProgressDialog
        /// <summary>
        /// Incoming to Connector when ProgressDialog is invoked from MainUserControl
        /// </summary>
        /// <param name="progressMessage"></param>
        /// <returns></returns>
        public virtual int Fire_ProgressDialog(string progressMessage)
        {
            if (Parent != null)
                return Parent.Fire_ProgressDialog(progressMessage);
            else
                return -1;
        }
        #endregion ProgressDialog

        #region SendNotification
        public virtual int Fire_SendNotification()
        {
            if (Parent != null)
                return Parent.Fire_SendNotification();
            else
                return -1;
        }    

        #endregion SendNotification
        #endregion Public Parent Interface to generate events

        /// <summary>
        /// Holds the slot for the trace source type; each constructor call assigns a newly
        /// allocated slot to it.
        /// </summary>
        [ThreadStatic]
        internal static LocalDataStoreSlot LocalSlotForTraceSourceType = System.Threading.Thread.AllocateDataSlot();
        #endregion
    }

}
