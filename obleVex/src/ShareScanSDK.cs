using System;
using System.Runtime.InteropServices;

using calvaRex;
using aldeNexEncryption;
using aldeNexTracing;

namespace obleVex
{
    /// <summary>
    /// enuemerators specifing the vendor code equivalent that needs
    /// to be used by the SDK and the client app to get to the vendor
    /// implementation class
    /// </summary>
    [ComVisible(false)]
    public enum VendorCode
    {
        /// <summary>
        /// Value to be returned when using the simulator
        /// </summary>
        SIMULATOR      = 0,

        /// <summary>
        /// Value to be returned when using the test vendor device
        /// </summary>
        TEST           = 1,

        /// <summary>
        /// Value to be returned when using scan station
        /// </summary>
        SCAN_STATION   = 2,

        /// <summary>
        /// Value to be returned when using panasonic device
        /// </summary>
        PANASONIC      = 3,

        /// <summary>
        /// Value to be returned when using scan front device
        /// </summary>
        SCAN_FRONT     = 4,

        /// <summary>
        /// Value to be returned when using fuji-xerox device
        /// </summary>
        FUJI_XEROX     = 5,

        /// <summary>
        /// Value to be returned when using canon device
        /// </summary>
        CANON          = 6,

        /// <summary>
        /// Value to be returned when using ricoh device
        /// </summary>
        RICOH          = 7,

        /// <summary>
        /// Value to be returned when using hp device
        /// </summary>
        HP             = 8,

        /// <summary>
        /// Value to be returned when using toshiba device
        /// </summary>
        TOSHIBA        = 9,

        /// <summary>
        /// Value to be returned when using oce device
        /// </summary>
        OCE            = 10,

        /// <summary>
        /// Value to be returned when using konica-minolta device
        /// </summary>
        KONICA_MINOLTA = 11,

        /// <summary>
        /// value to be returned when running on the xerox device
        /// </summary>
        XEROX = 12,

        /// <summary>
        /// Value to be returned when running on the Sharp device
        /// </summary>
        SHARP = 13,

        /// <summary>
        /// Value to be returned when running on the Scanner device
        /// </summary>
        SCANNER = 14,

        /// <summary>
        /// Values to be returned when running on the Samsung device
        /// </summary>
        SAMSUNG = 15,

        /// <summary>
        /// Values to be returned when running on the Kyocera-Mita device
        /// </summary>
        KYOCERA_MITA = 16,

        /// <summary>
        /// Values to be returned when running on the Virtual Client
        /// </summary>
        VIRTUAL_CLIENT = 17,
    }

    /// <summary>
    /// Callback handler for creating the final reassembled document out
    /// of whatever pages happened to be scanned. Useful for connectors doing
    /// Separation.
    /// </summary>
    /// <param name="errorMsg">Error message to be returned in case of an error</param>
    [ComVisible(false)]
    public delegate int CreateFinalDocumentHandler(ref string errorMsg);

    /// <summary>
    /// Callback handler for getting a confirmation from the client app before deleting a file created newly
    /// before the Publish
    /// </summary>
    /// <param name="errorMsg">Error message to be returned in case of an error</param>
    /// <param name="fileName">Full path name of the file that needs to be deleted</param>
    [ComVisible(false)]
    public delegate int DeleteFileHandler(ref string errorMsg, string fileName);

    /// <summary>
    /// Callback handler for getting the stored metadata from the client app
    /// </summary>
    /// <param name="errorMsg">Error message to be returned in case of an error</param>
    [ComVisible(false)]
    public delegate int GetScanJobInfoHandler(ref string errorMsg);

    /// <summary>
    /// Callback handler for showing a Progress dialog for a specified time period
    /// </summary>
    /// <param name="progressMessage">message to be shown in the progress dialog</param>
    [ComVisible(false)]
    public delegate int ProgressDialogHandler(string progressMessage);

    /// <summary>
    /// Callback handler for sending notification to connector app
    /// </summary>
    [ComVisible(false)]
    public delegate int SendNotificationHandler();

    /// <summary>
    /// Dirty flag handler from registry
    /// </summary>
    /// <returns>true when registry dirty bit is set</returns>
    [ComVisible(false)]
    public delegate bool DirtyHandler();

    /// <summary>
    /// Main Share Scan SDK interface defining the various SDK API's
    /// that a device agent will use
    /// </summary>
    [Guid("CD6CDC58-6122-4683-BBF3-9039D1E8DF64")]
    [ComVisible(true)]
    public interface IShareScanSDK
    {
        #region Properties

        ///<summary>
        /// Id for this SDK instance.
        /// The agents should make use of the prefix info in the Id for device
        /// independent handling of SDK initialization 
        ///</summary>
        string Id { get; }

        /// <summary>
        /// Name for this SDK instance
        /// </summary>
        string FullName { get; }

        /// <summary>
        /// Vendor name for this SDK instance
        /// </summary>
        string Vendor { get; }

        /// <summary>
        /// Description for this SDK instance
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Version of this SDK instance to track the developement level of 
        /// the SDK
        /// </summary>
        string Version { get; }

        #endregion

        #region API definitions

        /// <summary>
        /// Used to initialize SDK to the mode that is passed in through 
        /// the options parameter
        /// </summary>
        /// <param name="initModeOptions">Values from the SDKInitOptions specifying 
        /// the mode that the SDK needs to be operating under
        /// </param>
        /// <returns>bool: true , on successfully selecting the passed in option in SDK
        /// false on failure
        /// <remarks>
        /// Clients are expected to use the SDK_ID to get the SDK instance and then 
        /// call this function to init the SDK to the required functionality mode.
        /// If the clients dont call this function, the SDK functionality will default
        /// to the behavior that its designed to operate under. 
        /// Example: 
        /// Agents are expected to call this method to init the SDK to operate under the
        /// agent. 
        /// </remarks>
        bool SetInitMode(int initModeOptions);

        /// <summary>
        /// Get the value of the specifying the property and gets its value in the ref parameter
        /// </summary>
        /// <param name="propertyType">SDKProperties specifying the type of property being requested</param>
        /// <param name="propertyValue">object in which the SDK can send back the data of the property</param>
        /// <returns>true on success and false on failure</returns>
        bool GetProperty(short propertyType, ref object propertyValue);

        /// <summary>
        /// Generic method to set the property type to the specified value
        /// </summary>
        /// <param name="propertyType">SDKProperties specifying the type of property df</param>
        /// <param name="propertyValue">object containing the value to be set</param>
        /// <returns>true on success and false on failure</returns>
        bool SetProperty(short propertyType, object propertyValue);

        #endregion

        #region Property definitions

        /// <summary>
        /// Property to check if the License is valid
        /// </summary>
        bool IsLicensed { get; }

        /// <summary>
        /// Gets set using the properties. This property may be smart in that it 
        /// will have to implement support to "get" information from the license
        /// str could be valid, evaluation days remaining, full license,...etc.
        /// </summary>
        License License { get; set; }
         
        /// <summary>
        /// Initialize the SDK after setting the license and bridge dlls
        /// </summary>
        /// <param name="deviceProfileXml">The device profile passed by 
        /// the agent to be used in the SDK instance</param>
        /// <returns>bool: true , on success 
        /// false , on failure 
        /// </returns>
        bool Initialize(string deviceProfileXml);

        /// <summary>
        /// Function call on the SDK to pass a form xml definition to the sdk in order for 
        /// the sdk to intect with the admin console based on what profile was selected and what is being passed now.
        /// </summary>
        /// <param name="clientRequest">Request being made by the client usually a form xml via a string </param>
        /// <param name="sdkResponse">Response from the SDK for the request made by the client. Usually a form xml via a string</param>
        /// <returns>bool: true , on success 
        /// false , on failure 
        /// </returns>
        bool Post(object clientRequest, ref object sdkResponse);

        /// <summary>
        /// Property used to maintain a session for future posts with the same
        /// ID to the agent
        /// </summary>
        /// <param name="maintainValue">bool value or true to maintain the session. necessary to make multiple calls with the same id in post</param>
        /// <returns>bool: true , on success 
        /// false , on failure 
        /// </returns>
        /// <remarks>Usually will be used only with Agents implementation as SDK will not use it
        /// internally internal states need to be maintained in the post function implementations
        /// </remarks>
        bool MaintainSession(bool maintainValue);

        /// <summary>
        /// Function used by the agent to save a profile. Usually called 
        /// after a prescan completes
        /// </summary>
        /// <param name="newProfileName">new profile name to use</param>
        /// <param name="oldProfileName">the current profile name</param>
        /// <returns>bool: true , on success 
        /// false , on failure 
        /// </returns>
        /// <remarks>Usually will be used only with Agents implementation as SDK will not use it
        /// internally internal states need to be maintained in the post function implementations
        /// </remarks>
        bool SaveProfile(string newProfileName, string oldProfileName);

        /// <summary>
        /// Function to reset a specific profile. Useful in case of a manual init
        /// Example can be defaults profiles
        /// Pre persisted profiles  - After map controls the  profile values can be changed in SDK
        /// Agent can use this function to reset the profile values in sdk to the values stored in the db(this is more a safe guard since
        /// on the next startup of the agent, this would have been already taken care of)
        /// </summary>
        /// <param name="profileName">A specific profile name to be reset in terms of its data in the co profile node saved in SDK</param>
        /// <returns>bool: true , on success 
        /// false , on failure 
        /// </returns>
        bool ResetProfile(string profileName);
        
        /// <summary>
        /// Function that is called from the Admin console to check if a peristence need to be done 
        /// now or later. Function is used to do incremental save of the settings done in the admin console without 
        /// the user pressing the ok button to apply.
        /// </summary>
        /// <param name="dirtyValue">Pass by reference bool value which is set by the SDK to indicate 
        /// if any further persistance are pending to be done.
        /// </param>
        /// <returns>true -> on success. false on failure</returns>
        bool IsDirty(ref bool dirtyValue);

        /// <summary>
        /// Reset the dirty flag this is usually a pair with the IsDirty method
        /// and should always be called after a persist
        /// </summary>
        /// <returns>true on success false on failure</returns>
        bool ResetDirtyFlag();

        /// <summary>
        /// Function called by client to notify SDK that the current profile selection has changed. 
        /// </summary>
        /// <param name="profilename">the profile name that we want the connector to use</param>
        /// <returns>true on success false on failure</returns>
        bool ProfileSelectionChanged(string profilename);

        /// <summary>
        /// Delete a specific profile, and set the new active profile based on the value passed in
        /// </summary>
        /// <param name="profilename">the profile name to delete</param>
        /// <param name="newSelectedProfile">profile name that is to be the new active profile</param>
        /// <returns>true on success false on failure</returns>
        bool DeleteProfile(string profilename, string newSelectedProfile);
        
        #endregion

        #region ConnectorSDKProperty definitions

        /// <summary>
        /// Property takes in the profiles xml that the SDK needs to be initialized
        /// with
        /// </summary>
        string ProfilesXml { get; set; }

        /// <summary>
        /// Get the last error message in the SDK to new or old interfaces
        /// </summary>
        string LastError { get; }

        /// <summary>
        /// Returns the dirty event if any when all the other options under post persist have been saved to
        /// the profile in SDK
        /// </summary>
        event DirtyHandler DirtyEvent;
        #endregion

        #region Export ConnectorAgentSDK Extension Properties
        /// <summary>
        /// Property to set the connector services xml file to the SDK bridge
        /// This should return the connector services in xml format
        /// </summary>
        string ConnectorServicesXml { set; }

        /// <summary>
        /// Property to set the DataPublishing bridge to the SDK bridge
        /// </summary>
        DataPublishing DataPublishing { set; }

        #endregion

        #region Export ConnectorAgentSDK Extension Events

        /// <summary>
        /// Event used by the bridge to make a callback to the Device agent to create the
        /// final doc in case the connector does seperation
        /// </summary>
        event CreateFinalDocumentHandler CreateFinalDocument;

        /// <summary>
        /// Event used by the bridge to make a delete file callback to the Client app 
        /// </summary>
        event DeleteFileHandler DeleteFile;

        /// <summary>
        /// Event used by the bridge to make a get scan job info callback to the Device agent 
        /// </summary>
        event GetScanJobInfoHandler GetScanJobInfo;

        /// <summary>
        /// Event used by the bridge to show progress dialogs for a specified time period
        /// </summary>
        event ProgressDialogHandler ProgressDialog;

        /// <summary>
        /// Event used by the bridge to send notification to the device agent
        /// </summary>
        event SendNotificationHandler SendNotification;
        #endregion
    }
}
