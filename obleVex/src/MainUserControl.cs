/*
 * Forms the abstract base for a scan connector that the host loads as a Windows Forms user control
 * and reaches over COM only through IShareScanSDK, since ClassInterfaceType.None exposes no class
 * interface. SetInitMode picks one of three start-up paths, and in the admin console path the
 * subclass must assign AdminUIControl, which is then sized, docked and hosted. The run-time calls
 * (Initialize, Post, MaintainSession, property access and the connector service settings) are
 * forwarded to the ShareScanManagerComm that the subclass assigns. Events raised by the connector
 * go into private delegate fields through synchronised accessors and come out through the Fire_
 * methods. Almost every public member wraps its work in the same pair of handlers, which log the
 * exception and rethrow it, unwrapping TargetInvocationException to its inner exception.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using calvaRex;

namespace obleVex
{
    /// <summary>
    /// All Connector Controls should extend from this class. There are methods as well as properties that all SDK Connectors
    /// have to implement. The methods that need to be implemented are just wrapper methods that call the abstract methods
    /// implemented in the MainUserControl. The Fire methods will fire the corresponding events on the Shell.
    /// The other methods return data associated with the Connector as well.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public abstract class MainUserControl : UserControl, IShareScanSDK
    {
        #region Class Events

        /// <summary>
        /// Backing delegates for the events declared further down; each is null until a handler is
        /// added, and the Fire_ methods invoke them directly.
        /// </summary>
        private CreateFinalDocumentHandler _createFinalDocument;

        private DeleteFileHandler _deleteFile;

        private GetScanJobInfoHandler _getScanJobInfo;

        private ProgressDialogHandler _progressDialog;

        private SendNotificationHandler _sendNotification;

        /// <summary>
        /// This is the only delegate that is null-checked before use, in Fire_AdminUIDirty.
        /// </summary>
        private DirtyHandler _dirtyEvent;
        #endregion Class Events

        #region Abstract Methods
        /// <summary>
        /// Initializes the Connector to run as an Agent.
        /// </summary>
        public abstract bool InitAgentMode();

        /// <summary>
        /// Initializes the Connector to run in the ShareScanManager.
        /// </summary>
        public abstract bool InitShareScanManagerMode();

        /// <summary>
        /// Initializes the Connector to run in the Admin UI. The AdminUIControl must be set here.
        /// </summary>
        public abstract bool InitAdminUIMode();

        /// <summary>
        /// Returns the control that is shown in the Admin UI when prerequisites are missing. Returns null by default.
        /// </summary>
        public virtual UserControl InitMissingPrerequisiteUI()
        {
            // Returning null means no fallback control is hosted; SetInitMode still reports false
            // for the admin console in that case.
            return null;
        }
        #endregion Abstract Methods

        #region Public Default Constructor
        /// <summary>
        /// Default Constructor for the MainUserControl. Marks the Connector as not licensed.
        /// </summary>
        public MainUserControl()
        {
            try
            {
                // Every connector starts unlicensed; the flag stays false until something assigns
                // IsLicensed.
                IsLicensed = false;
            }
            catch (TargetInvocationException invocationException)
            {
                // A reflection call wraps the real failure in TargetInvocationException, so the
                // wrapper is logged and its inner exception is rethrown, letting callers see the
                // original exception type. Every later catch block in this class follows the same
                // pattern.
                LogException(invocationException);
                // Throwing the inner exception object again starts its stack trace at this line;
                // the logged wrapper still holds the trace from where it was first thrown.
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }
        #endregion Public Default Constructor

        #region Public Methods

        #region IShareScanSDK methods

        #region SetInitMode function

        /// <summary>
        /// Based on the mode, the Connector is created along with the declared properties.
        /// </summary>
        /// <param name="initModeOptions">
        /// Based on this value the Connector will be initalized as an Agent, a ShareScanManager or the AdminUI
        /// </param>
        /// <returns>
        /// True: If the control was created and intialized successfully.
        /// False: If the control was created but not initailized successfully.
        /// </returns>
        public virtual bool SetInitMode(int initModeOptions)
        {
            // Each valid case overwrites this value or throws, so true is only the starting value.
            bool returnValue = true; //Default value

            try
            {
                // The int from the host is cast without a range check; a value that matches none
                // of the three members reaches the default branch and throws, and the outer catch
                // logs that exception before rethrowing it.
                switch ((InitMode)initModeOptions)
                {
                    case InitMode.Agent:
                        // The Agent and ShareScanManager modes host no control; whatever the
                        // subclass's init method returns is passed back.
                        returnValue = InitAgentMode();
                        break;

                    case InitMode.AdminConsole:
                        // GetType() yields the concrete connector subclass, so tracing is set up
                        // for the assembly that contains that type.
                        AdminTrace.Init(Assembly.GetAssembly(GetType()));
                        // silentMode is always false from here, so an override may show messages
                        // while it checks prerequisites.
                        if (IsPrerequisitePresent(false))
                        {
                            // InitAdminUIMode must assign AdminUIControl, otherwise the getter on
                            // the next line throws "Property Not Set: AdminUIControl", which is
                            // logged and rethrown. Its return value is kept, but the control is
                            // hosted whether it returns true or false.
                            returnValue = InitAdminUIMode();
                            // The host control takes the admin control's designed size first, and
                            // docking with Fill then keeps the child matching this control as it
                            // resizes.
                            Size = AdminUIControl.Size;
                            AdminUIControl.Dock = DockStyle.Fill;
                            // Adding the control to Controls parents it to this user control, and
                            // Show makes it visible in case it was created hidden.
                            Controls.Add(AdminUIControl);
                            AdminUIControl.Show();
                        }
                        else
                        {
                            // When prerequisites are missing the admin UI is not built at all; an
                            // optional replacement control is hosted in its place.
                            UserControl missingPrereq = InitMissingPrerequisiteUI();
                            if (missingPrereq != null)
                            {
                                // Uses the same sizing and docking order as the admin control path
                                // above.
                                this.Size = missingPrereq.Size;
                                missingPrereq.Dock = DockStyle.Fill;
                                Controls.Add(missingPrereq);
                                missingPrereq.Show();
                            }
                            // False is returned whether or not a replacement control was shown.
                            returnValue = false;
                        }
                        break;

                    case InitMode.ShareScanManager:
                        returnValue = InitShareScanManagerMode();
                        break;
                    default:
                        // The message does not include the offending int, so only the logged stack
                        // trace identifies the call.
                        throw new Exception("Invalid Init Mode");
                }
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }

            return returnValue;
        }

        #endregion SetInitMode function

        #region Get/Set Property functions

        /// <summary>
        /// Used for properties that the user would manipulate a value on.
        /// </summary>
        /// <param name="propertyType">
        /// An SDKProperties enum that indicates which boolean GetPropertyType to get.
        /// </param>
        /// <param name="propertyValue">Either a bool, or a string.</param>
        /// <returns> 
        /// A boolean value to indicate success or failure
        /// True:  The SetProperty call succeeded.
        /// False: The SetProperty call failed.
        /// </returns>
        public virtual bool SetProperty(short propertyType, object propertyValue)
        {
            try
            {
                // The short from the host is cast to SDKProperties and the comm's answer is
                // returned as it is. propertyValue is passed through unconverted, so its runtime
                // type must be whatever the comm expects for that property; if
                // ShareScanManagerComm was never set, its getter throws and the exception is
                // logged and rethrown.
                return ShareScanManagerComm.SetProperty((SDKProperties)propertyType, propertyValue);
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }
        }

        /// <summary>
        /// Used for properties that the Connector would set a value on.
        /// </summary>
        /// <param name="propertyType">
        /// An SDKProperties enum that indicates which boolean GetPropertyType to get.
        /// </param>
        /// <param name="propertyValue">Either a bool, or a string.</param>
        ///<returns> 
        /// False: The Connector failed to set the value.<para/>
        /// True: The Connector has finished updating the property.
        /// </returns>
        public virtual bool GetProperty(short propertyType, ref object propertyValue)
        {
            try
            {
                // The base ShareScanManagerComm getter throws when the field is unset, so this
                // test only skips the call when an override of the property returns null.
                if (ShareScanManagerComm != null)
                {
                    // The comm may write the value back through the ref parameter; its bool result
                    // is returned.
                    return ShareScanManagerComm.GetProperty((SDKProperties)propertyType, ref propertyValue);
                }
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }

            // True is returned when an override of the property returns no comm.
            return true;
        }

        #endregion Get/Set Property functions

        #region Initialize function
        /// <summary>
        /// Initializes the Connector with the device profile XML.
        /// </summary>
        /// <param name="deviceProfileXml">String representation of DeviceProfileXml.</param>
        /// <returns>
        /// The results of the ShareScanManagerComm.Initialize() function.
        /// </returns>
        public virtual bool Initialize(string deviceProfileXml)
        {
            try
            {
                // deviceProfileXml is passed to the comm untouched; this method neither parses nor
                // checks it.
                return ShareScanManagerComm.Initialize(deviceProfileXml);
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }
        }
        #endregion Initialize function

        #region Post function
        /// <summary>
        /// Posts all the necessary files to the implementation.
        /// </summary>
        /// <param name="clientRequest">
        /// Is an instance of IShellClientRequest. 
        /// This would hold job meta, profile, device etc. data that would be needed for the upload.
        /// </param>
        /// <param name="sdkResponse">
        /// Is an instance of ISDKResponse. The Connector should set the success of the upload in the sdkResponse by calling sdkResponse.IsUploadSuccessful(true|false)
        /// </param>
        /// <returns>
        /// The results of the ShareScanManagerComm.Post() function.
        /// </returns>
        public virtual bool Post(object clientRequest, ref object sdkResponse)
        {
            try
            {
                // Whatever the comm assigns to sdkResponse reaches the caller through the ref
                // parameter.
                return ShareScanManagerComm.Post(clientRequest, ref sdkResponse);
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }
        }
        #endregion Post function

        #region MaintainSession function
        /// <summary>
        /// Called from the main autu.xml to let the sDK know if the session should end after Post is called. Only applicable for
        /// StartupWizard mode.
        /// </summary>
        /// <param name="maintainValue">First time this function is called, it should be called with false, to indicate the session
        /// should not be maintained. The second time around it should set to true, only if a "MaintainSession" property key is found with a value of "True"</param>
        /// <returns>
        /// The results of the ShareScanManagerComm.MaintainSession() function.
        /// </returns>
        public virtual bool MaintainSession(bool maintainValue)
        {
            try
            {
                // The flag is forwarded unchanged; which value to pass on which call is left to
                // the caller and the comm.
                return ShareScanManagerComm.MaintainSession(maintainValue);
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }
        }
        #endregion MaintainSession function

        #region Fire... functions

        /// <summary>
        /// Fires after all scanned pages have been submitted to the SDK for scanning. This is typically the last method that a Distribution SDK will use.
        /// This event should be handled by the AutoSDK to create the FinalDoc for all scanned pages.
        ///</summary> 
        /// <param name="errorMsg">Error Message to set if the Connector encounters an error.</param>
        /// <returns>
        /// The results of the CreateFinalDocument function.
        /// </returns>
        [ComVisible(false)]
        public virtual int Fire_CreateFinalDocument(ref string errorMsg)
        {
            try
            {
                // At least one handler must be attached to CreateFinalDocument: with none the
                // field is null, the call throws NullReferenceException, and the catch below logs
                // and rethrows it. With several handlers, all of them run and the last one's
                // result is returned.
                return _createFinalDocument(ref errorMsg);
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
                
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }
        }


        /// <summary>
        /// This event is fired whenever a scanned page is deleted from the device.
        /// The file that was deleted on the device is passed in the argument list
        /// </summary>
        /// <param name="errorMsg">Error Message to set if the Connector encounters an error.</param>
        /// /// <param name="fileName">fileName of the doc deleted</param>
        /// <returns>
        /// The results of the DeleteFile function.
        /// </returns>
        [ComVisible(false)]
        public virtual int Fire_DeleteFile(ref string errorMsg, string fileName)
        {
            try
            {
                // The same precondition as Fire_CreateFinalDocument applies: a DeleteFile handler
                // must be attached. errorMsg is passed by reference so a handler can fill it in
                // for the caller.
                return _deleteFile(ref errorMsg, fileName);
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }
        }


        /// <summary>
        /// This fires once after every scan event.
        /// </summary>
        /// <param name="errorMsg">Error Message to set if the Connector encounters an error.</param>
        /// <returns>
        /// The results of the GetScanJobInfo function.
        /// </returns>
        [ComVisible(false)]
        public virtual int Fire_GetScanJobInfo(ref string errorMsg)
        {
            try
            {
                // Needs a GetScanJobInfo handler; the int the last handler returns is passed
                // straight back.
                return _getScanJobInfo(ref errorMsg);
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }
        }

        /// <summary>
        /// This event is fired to display a progress message to the user.
        /// </summary>
        /// <param name="progressMessage">Message to display typically used during a long operation like uploads or creating final document, hence the name Progress</param>
        /// <returns>
        /// The results of the ProgressDialog function.
        /// </returns>
        [ComVisible(false)]
        public virtual int Fire_ProgressDialog(string progressMessage)
        {
            try
            {
                // Needs a ProgressDialog handler; the message is passed on unchanged.
                return _progressDialog(progressMessage);
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }
        }

        /// <summary>
        /// This event is fired to see if a notification needs to be send out.
        /// </summary>
        /// <returns>
        /// The results of the SendNotification function.
        /// </returns>
        [ComVisible(false)]
        public virtual int Fire_SendNotification()
        {
            try
            {
                // Needs a SendNotification handler, as the other Fire_ methods need theirs.
                return _sendNotification();
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }
        }

        /// <summary>
        /// This event is fired to see if the admin confole has unsaved changes.
        /// </summary>
        /// <returns>
        /// The results of the AdminUIDirty function.
        /// </returns>
        [ComVisible(false)]
        public virtual bool Fire_AdminUIDirty()
        {
            try
            {
                // Unlike the other Fire_ methods, this one accepts having no handler and then
                // reports the console as not dirty.
                if (_dirtyEvent != null)
                {
                    return _dirtyEvent();
                }
            }
            catch (TargetInvocationException invocationException)
            {
                LogException(invocationException);
                throw invocationException.InnerException;
            }
            catch (Exception exc)
            {
                LogException(exc);
                throw;
            }

            // Reached only when no handler is attached.
            return false;
        }
        #endregion Fire... functions

        #region Get... functions

        /// <summary>
        /// Returns null so that the Connector's lease never expires.
        /// </summary> 
        public override object InitializeLifetimeService()
        {
            // A null lease tells .NET Remoting to keep this object alive indefinitely, so a proxy
            // held across an AppDomain boundary does not lose it when a default lease would
            // expire.
            return null;
        }

        /// <summary>
        /// This is expected to return a Guid, however we want to remain COM compatible, so we are using string representation of Guids.
        /// </summary>
        public virtual string Id
        {
            get
            {
                try
                {
                    // ConnectorInfo is given the runtime type, which is the concrete connector
                    // subclass, so each connector reports its own id; FullName, Vendor,
                    // Description and Version below work the same way.
                    return ConnectorInfo.GetID(GetType());
                }
                catch (TargetInvocationException invocationException)
                {
                    LogException(invocationException);
                    throw invocationException.InnerException;
                }
                catch (Exception exc)
                {
                    LogException(exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// This is the display name of the SDK.
        /// </summary>
        public virtual string FullName
        {
            get
            {
                try
                {
                    return ConnectorInfo.GetFullName(GetType());
                }
                catch (TargetInvocationException invocationException)
                {
                    LogException(invocationException);
                    throw invocationException.InnerException;
                }
                catch (Exception exc)
                {
                    LogException(exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// This is the Vendor name.
        /// </summary>
        public virtual string Vendor
        {
            get
            {
                try
                {
                    return ConnectorInfo.GetVendor(GetType());
                }
                catch (TargetInvocationException invocationException)
                {
                    LogException(invocationException);
                    throw invocationException.InnerException;
                }
                catch (Exception exc)
                {
                    LogException(exc);
                    throw;
                }
            }
        }
        /// <summary>
        /// Returns the description field of the SDK.
        /// </summary>
        public virtual string Description
        {
            get
            {
                try
                {
                    return ConnectorInfo.GetDescription(GetType());
                }
                catch (TargetInvocationException invocationException)
                {
                    LogException(invocationException);
                    throw invocationException.InnerException;
                }
                catch (Exception exc)
                {
                    LogException(exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the version of the SDK. (File Version, not Assembly Version)
        /// </summary>
        public virtual string Version
        {
            get
            {
                try
                {
                    return ConnectorInfo.GetVersion(GetType());
                }
                catch (TargetInvocationException invocationException)
                {
                    LogException(invocationException);
                    throw invocationException.InnerException;
                }
                catch (Exception exc)
                {
                    LogException(exc);
                    throw;
                }
            }
        }

        #endregion Get... functions

        #region Property functions

        /// <summary>
        /// A Connector would typically implement storing this xml, so that at uplaod time it could validate if a profile has been deleted on the device.
        /// This info is sent to the SDK via this property.
        /// </summary>
        public virtual string ProfilesXml
        {
            set
            {
                // The base AdminUIControl getter throws when the control is unset, so this null
                // test only matters when an override returns null; otherwise, setting the profiles
                // before InitAdminUIMode has assigned the control throws.
                if (AdminUIControl != null)
                {
                    AdminUIControl.ProfilesXml = value;
                }
            }

            get
            {
                if (AdminUIControl != null)
                {
                    return AdminUIControl.ProfilesXml;
                }
                else
                {
                    // Reached only if an overridden AdminUIControl returns null; the base getter
                    // throws instead.
                    return "";
                }
            }
        }

        /// <summary>
        /// This is the Xml string that contains the online and offline endpoints needed for a Connector to connect to a DataPublishing service
        /// </summary>
        public virtual string ConnectorServicesXml
        {
            set
            {
                try
                {
                    // As in GetProperty, the null test only helps an override that returns null;
                    // with the base getter an unset comm throws here, and the exception is logged
                    // and rethrown.
                    if (ShareScanManagerComm != null)
                    {
                        // The endpoint XML is stored on the comm only, and the property has no
                        // getter, so this class cannot read the value back.
                        ShareScanManagerComm.ConnectorServicesXml = value;
                    }
                }
                catch (TargetInvocationException invocationException)
                {
                    LogException(invocationException);
                    throw invocationException.InnerException;
                }
                catch (Exception exc)
                {
                    LogException(exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// This is the Dataclient, used to publish key-value pairs for data transformation
        /// </summary>
        public virtual DataPublishing DataPublishing
        {
            set
            {
                try
                {
                    // The DataPublishing object is handed to the comm as it is; this class keeps
                    // no reference of its own.
                    if (ShareScanManagerComm != null)
                    {
                        ShareScanManagerComm.DataPublishing = value;
                    }
                }
                catch (TargetInvocationException invocationException)
                {
                    LogException(invocationException);
                    throw invocationException.InnerException;
                }
                catch (Exception exc)
                {
                    LogException(exc);
                    throw;
                }
            }
        }
        /// <summary>
        /// When post fails a Connector should post the LastError to indicate the error message as to why the Post failed.
        /// </summary>
        public virtual string LastError
        {
            get
            {
                try
                {
                    // Needs ShareScanManagerComm; reading LastError before the subclass assigns it
                    // throws, and the exception is logged and rethrown.
                    return ShareScanManagerComm.LastError;
                }
                catch (TargetInvocationException invocationException)
                {
                    LogException(invocationException);
                    throw invocationException.InnerException;
                }
                catch (Exception exc)
                {
                    LogException(exc);
                    throw;
                }
            }
        }

        /// <summary>
        /// Sets/Gets whether a valid license is loaded.
        /// </summary>
        public virtual bool IsLicensed { get; set; }

        /// <summary>
        /// Allows access to the License object.
        /// </summary>
        public virtual License License
        {
            get
            {
                // LicenseHolder.LicenseObject is the only store, since this property has no field
                // of its own, and IsLicensed is not updated when a license is assigned.
                return LicenseHolder.LicenseObject;
            }

            set
            {
                LicenseHolder.LicenseObject = value;
            }
        }
        #endregion Property functions on IShareScanSDK

        /// <summary>
        /// The public events only add to or remove from the private fields, and nothing in this
        /// class subscribes, so the host or the connector must attach handlers before the matching
        /// Fire_ method runs.
        /// </summary>
        public virtual event CreateFinalDocumentHandler CreateFinalDocument
        {
            // Synchronized on an instance accessor locks this object, so adding and removing
            // handlers cannot interleave; all six events follow this pattern, while the Fire_
            // methods read the fields without that lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Combining delegates builds a new invocation list, so a Fire_ call that is
                // already running keeps the list it started with.
                _createFinalDocument += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Removing a handler that was never added leaves the list unchanged.
                _createFinalDocument -= value;
            }

        }
        public virtual event DeleteFileHandler DeleteFile
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _deleteFile += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _deleteFile -= value;
            }
        }

        public virtual event GetScanJobInfoHandler GetScanJobInfo
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _getScanJobInfo += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _getScanJobInfo -= value;
            }
        }

        public virtual event ProgressDialogHandler ProgressDialog
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _progressDialog += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _progressDialog -= value;
            }
        }

        public virtual event SendNotificationHandler SendNotification
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _sendNotification += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _sendNotification -= value;
            }
        }

        public virtual event DirtyHandler DirtyEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // A handler here decides the answer that Fire_AdminUIDirty returns; when several
                // are attached, only the last one's result counts.
                _dirtyEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _dirtyEvent -= value;
            }
        }
       #endregion IShareScanSDK methods

        #region Admin UI Helper functions
        /// <summary>
        /// This function should implement the logic to check for prerequisites needed for the Admin UI.
        /// The Admin UI will only load once this function returns a value of true.
        /// </summary>
        /// <param name="silentMode">If true, any messages that are displayed in the UI must also be silent.
        /// This flag is set from the main.aut with a default value of False.</param>
        /// <returns>True, if the pre-requisites are found, false if they are not found.</returns>
        public virtual bool IsPrerequisitePresent(bool silentMode)
        {
            //This function is called during run time and will be used to determine if all prerequistes are met before showing the control itself.

            //By default, prereqs are always found.
            return true;
        }
        
        /// <summary>
        /// Validate a profile on the device
        /// </summary>
        /// <param name="profileName">Name of the profile to validate</param>
        /// <param name="profileContent">(unused) Profile contents. Typically an auryn:profile or an auryn file</param>
        /// <returns>true if success, false if validation failed</returns>
        public virtual bool ValidateProfile(string profileName, string profileContent)
        {
            // These Admin UI helpers call AdminUIControl without the log-and-rethrow wrappers, so
            // an unset control's exception reaches the caller without being written to SDKTrace.
            return AdminUIControl.ValidateProfile(profileName, profileContent);
        }
       
        /// <summary>
        /// Save a profile to the Admin UI
        /// </summary>
        /// <param name="newProfileName">New name for the profile</param>
        /// <param name="oldProfileName">Old name for the profile</param>
        /// <returns>true if success, false if failed</returns>
        public virtual bool SaveProfile(string newProfileName, string oldProfileName)
        {
            return AdminUIControl.SaveProfile(newProfileName, oldProfileName);
        }

        /// <summary>
        /// Delete profile from Admin UI
        /// </summary>
        /// <param name="profilename">Name of the profile to delete</param>
        /// <param name="newSelectedProfile">Profile to set as active after deleting profile. This profile can be same or different from the profile to delete</param>
        /// <returns>true if success, false if failed</returns>
        public virtual bool DeleteProfile(string profilename, string newSelectedProfile)
        {
            return AdminUIControl.DeleteProfile(profilename, newSelectedProfile);
        }

        /// <summary>
        /// Reset profile back to pre-deployed state
        /// </summary>
        /// <param name="profileName">Profile name to reset</param>
        /// <returns>true if successful, false if either the profile is unavailable or has not been configured using admin UI</returns>
        public virtual bool ResetProfile(string profileName)
        {
            return AdminUIControl.ResetProfile(profileName);
        }
        
        /// <summary>
        /// Returns whether admin control is dirty or not
        /// </summary>
        /// <param name="dirtyValue">true, if at least one profile was dirty. false if all profiles are saved</param>
        /// <returns>true if success, false if failed</returns>
        public virtual bool IsDirty(ref bool dirtyValue)
        {
            // The dirty state comes back through the ref parameter; the return value only says the
            // read did not throw, so it is always true when the method returns.
            dirtyValue = AdminUIControl.Dirty;
            return true;
        }

        /// <summary>
        /// Resets the dirty flag to false without displaying any message
        /// </summary>
        /// <returns>true if success, false if failed</returns>
        public virtual bool ResetDirtyFlag()
        {
            // Clears the flag directly, with no prompt to save.
            AdminUIControl.Dirty = false;
            return true;
        }
        
        /// <summary>
        /// Checks if admin UI is dirty and confirms from user to allow changes
        /// </summary>
        /// <param name="profilename">Profile name to change profile to</param>
        /// <returns>true if success, false if it is not dirty or if user chooses cancel from dialog</returns>
        public virtual bool ProfileSelectionChanged(string profilename)
        {
            // The admin control decides whether to prompt, and its result is returned unchanged to
            // the host.
            return AdminUIControl.ProfileSelectionChanged(profilename);
        }
        #endregion      
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Logs errors thrown from the TargetInvocation of AutoSDK Interfaces.
        /// The CLR Enclosed those exceptions, this extracts and rethrows .
        /// </summary>
        /// <param name="exp"> Enclosed Exception that needs to be logged.</param>
        private void LogException(Exception exp)
        {
            // A null exception is ignored rather than traced.
            if (exp == null)
            {
                return;
            }
            // Writes at error level; every catch block in this class passes through here before it
            // rethrows.
            SDKTrace.WriteLineSDK(exp, TraceLevel.Error);
        }
        #endregion Private Methods

        #region Protected Methods
        #region Protected Properties
        /// <summary>
        /// Access to the IAdminUIControl
        /// </summary>
        protected virtual AdminUIControl AdminUIControl
        {
            get
            {
                // Fails fast with a named exception, so using the admin UI before InitAdminUIMode
                // assigns it is reported by name instead of as a null reference.
                if (_adminUI == null)
                {
                    throw new Exception("Property Not Set: AdminUIControl");
                }
                else
                {
                    return _adminUI;
                }
            }
            set
            {
                // Null may be assigned, and the getter then throws again on its next use.
                _adminUI = value;
            }
        }

        /// <summary>
        /// Access to the IShareScanManagerComm
        /// </summary>
        protected virtual ShareScanManagerComm ShareScanManagerComm
        {
            get
            {
                // Follows the same fail-fast rule as AdminUIControl, for the comm object that the
                // subclass must assign before Initialize, Post, SetProperty, MaintainSession or
                // LastError are used.
                if (_ssmComm == null)
                {
                    throw new Exception("Property Not Set: ShareScanManagerComm");
                }
                else
                {
                    return _ssmComm;
                }
            }
            set
            {
                _ssmComm = value;
            }
        }
        #endregion Protected Properties

        #region Disposes managedObjects
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call, not from the finalizer
            // path, and only when it is not null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Disposes managedObjects
        #endregion Protected Methods

        #region Private variables
        /// <summary>
        /// Backing field for AdminUIControl; of the shown code, only the admin console path relies
        /// on it being set.
        /// </summary>
        private AdminUIControl _adminUI;
        /// <summary>
        /// Backing field for ShareScanManagerComm; it is null until the subclass assigns it.
        /// </summary>
        private ShareScanManagerComm _ssmComm;
        #endregion Private variables

        #region UI Control initialization
        private System.ComponentModel.IContainer components;
        private void InitializeComponent()
        {
           
            this.SuspendLayout();
            // 
            // MainUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Name = "MainUserControl";
            this.Size = new System.Drawing.Size(627, 503);
            this.ResumeLayout(false);
        }
        #endregion UI Control initialization
    }
}
