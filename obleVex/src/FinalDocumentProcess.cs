/*
 * Runs a subclass's document work in a fixed order, and registers add-on classes in the registry.
 * BeginProcessing calls Start. It then asks the manager given to the constructor to build the
 * final document or load scan job info, as the DocumentProcessType selects, and calls
 * ProcessDocument once per name in the manager's Publishing lists. End is called last. Subclasses
 * override these three hooks, whose defaults just return true. AldenexRegistry writes and removes
 * HKEY_CLASSES_ROOT entries for a class carrying Guid and ProgId attributes: a Control subkey and
 * CodeBase values under its CLSID key, plus a key named by the ProgId under the connectors or
 * document services branch, holding metadata read through ConnectorInfo. Registry errors are
 * traced and swallowed, never rethrown.
 */
namespace obleVex
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using aldeNexEncryption;
    using System.Runtime.InteropServices;

    /// <summary>This class provides the base for configuring and creating the final document.</summary>
    /// <remarks>
    /// <para>You can process documents from the ScanJobInfo or create the final document.</para>
    /// <para>Create your own class that inherits from this class and override the virtual methods
    /// Start, ProcessDocument and End.</para>
    /// </remarks>
    [ComVisible(false)]
    public class FinalDocumentProcess
    {
        /// <summary>
        /// Set once by the constructor and never reassigned. Subclasses reach it only through
        /// ManagerComm, and BeginProcessing reads the Publishing lists from it.
        /// </summary>
        private ShareScanManagerComm _parent = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">reference to the owning manager communication object</param>
        public FinalDocumentProcess(ShareScanManagerComm parent)
        {
            this._parent = parent;
        }

        /// <summary>
        /// Processes the final document or the scanned pages, depending on the document process type.
        /// </summary>
        ///<param name="infoForm">The Form the final document link component should use to display information to the user.
        /// This parameter can be null, unless you need to display a dialog, user page, or any other 
        /// user interface. If so, you can use this to set the owner of the dialog or user page.</param>
        /// <param name="docProcessType"></param>
        public virtual bool BeginProcessing(Form infoForm, DocumentProcessType docProcessType)
        {
            // Every document is still processed, but one ProcessDocument that returns false makes
            // BeginProcessing return false.
            bool retVal = true;
            // Passed by ref to the manager's Fire_ calls so it can carry the manager's error text
            // into the thrown exception.
            string message = string.Empty;

            try
            {
                // A false Start ends the run before any manager request, any ProcessDocument call
                // and End.
                if (Start() == false)
                {
                    return false;
                }

                // A type not handled below processes no documents but still reaches End, so the
                // result is End's when End returns false and true otherwise.
                switch (docProcessType)
                {
                    // The manager reports success with 0. Any other code, or no manager at all,
                    // throws with the manager's message, which the catch below records in
                    // LastError.
                    case DocumentProcessType.ProcessFinalDocument:
                        // Ask the manager to create the final document.
                        if (this.ManagerComm == null || this.ManagerComm.Fire_CreateFinalDocument(ref message) != 0)
                        {
                            throw new Exception(message);
                        }

                        // An empty list is not a failure: the method returns true at once, and End
                        // is not called.
                        if (ManagerComm.Publishing.FinalDocuments.Count <= 0)
                        {
                            SDKTrace.WriteLineSDK("FinalDocumentProcess.BeginProcessing: Final Document/s not created.");
                            return true;
                        }

                        // Each final document is handed to ProcessDocument in list order, all with
                        // the same infoForm and process type.
                        foreach (string finalDocument in ManagerComm.Publishing.FinalDocuments)
                        {
                            retVal &= ProcessDocument(finalDocument, infoForm, docProcessType);
                        }
                        break;

                    // Ask the manager to get the view the list of scanned documents from the ScanJobInfo.
                    case DocumentProcessType.ProcessIndividualPages:
                        // Same contract as the final document case: a nonzero code from
                        // Fire_GetScanJobInfo throws, and ScannedDocuments is read only after the
                        // call succeeded.
                        if (this.ManagerComm == null || this.ManagerComm.Fire_GetScanJobInfo(ref message) != 0)
                        {
                            throw new Exception(message);
                        }

                        if (ManagerComm.Publishing.ScannedDocuments.Count <= 0)
                        {
                            SDKTrace.WriteLineSDK("FinalDocumentProcess.BeginProcessing: No pages scanned.");
                            return true;
                        }

                        foreach (string scannedDocument in ManagerComm.Publishing.ScannedDocuments)
                        {
                            retVal &= ProcessDocument(scannedDocument, infoForm, docProcessType);
                        }
                        break;

                    // Process the scanned documents as they are.
                    case DocumentProcessType.ProcessRawPages:
                        // Raw pages make no manager request; ScannedDocuments is used with
                        // whatever it already holds.
                        if (ManagerComm.Publishing.ScannedDocuments.Count <= 0)
                        {
                            SDKTrace.WriteLineSDK("FinalDocumentProcess.BeginProcessing: No pages scanned.");
                            return true;
                        }

                        foreach (string scannedDocument in ManagerComm.Publishing.ScannedDocuments)
                        {
                            retVal &= ProcessDocument(scannedDocument, infoForm, docProcessType);
                        }
                        break;
                }

                // End runs only after every document was passed to ProcessDocument, and its false
                // overrides retVal. An exception anywhere above skips End entirely.
                if (End() == false)
                {
                    return false;
                }
                
                return retVal;
            }
            catch (Exception ex)
            {
                // The manager's message follows the period with no space between them. The text is
                // stored in LastError when there is a manager, then throw rethrows the original exception with its stack
                // trace intact.
                string exceptionMessage = String.Format("Failed to create the Final Document.{0}", ex.Message);
                if (ManagerComm != null)
                    ManagerComm.LastError = exceptionMessage;
                throw;
            }
        }

        /// <summary>
        /// This method is called at the beginning of the processing. This might be useful
        /// for the connectors to initialize temporary members which can be used during any
        /// repeated ProcessDocument calls.
        /// </summary>
        public virtual bool Start()
        {
            return true;
        }

        /// <summary>
        /// This method is called for every document specified.
        /// </summary>
        /// <param name="documentName">The name of the final document or the scanned document.</param>
        /// <param name="infoForm">A Form the final document link component should use to display information to the user.
        /// The final document link component also needs this form for the following operation.
        /// If needed, you can display a dialog, user page, or any other user interface 
        /// directly from the final document link component. If you do so,  use this form as the owner of the dialog or user page.</param>
        /// <param name="docProcessType">type of document is processed</param>
        public virtual bool ProcessDocument(string documentName, Form infoForm, DocumentProcessType docProcessType)
        {
            // The default accepts every document without doing anything, so a subclass that
            // overrides only Start or End still finishes with true.
            return true;
        }

        /// <summary>
        /// This method is called at the end of the processing. This might be useful
        /// for the connectors to clean-up the task/s initialized or done 
        /// during the BeginProcessing/ProcessDocument method.
        /// </summary>
        public virtual bool End()
        {
            return true;
        }

        /// <summary>
        /// Internal Property exposed in Subclasses.
        /// </summary>
        protected ShareScanManagerComm ManagerComm
        {
            get
            {
                return this._parent;
            }
        }
    }
    /// <summary>
    /// Class AldenexRegistry derived from Object.
    /// </summary>
    [ComVisible(false)]
    public class AldenexRegistry
    {
        /// <summary>
        /// Joined with ConnectorsKey or DocumentServicesKey and a ProgId to form the component key
        /// under HKEY_CLASSES_ROOT, e.g. aldeNexShareScan\Connectors\&lt;ProgId&gt;.
        /// </summary>
        private const string SharescanKey = "aldeNexShareScan";
        private const string ConnectorsKey = "Connectors";
        private const string DocumentServicesKey = "DocumentServices";
        private const string CodebaseValName = "CodeBase";
        private const string ClsidKey = "CLSID";
        private const string ControlKey = "Control";
        private const string InprocServer32Key = "InprocServer32";
        private const string DefaultValName = "";



        /// <summary>
        /// Registers the Class for COM Interop.
        /// </summary>
        /// <param name="classtoRegisterType">The type of class that needs to be register for
        /// COM interop.</param>
        /// <param name="assemblyType">The assembly type of the DLL being registered for
        /// COM interop.</param>
        public static void RegisterClass(Type classtoRegisterType, SDKAssemblyType assemblyType)
        {
            try
            {
                // Both attributes are looked up through TypeDescriptor. A class lacking the Guid
                // attribute makes the Value access below throw, which the catch turns into a trace
                // line, so nothing is registered.
                AttributeCollection attribCollection = TypeDescriptor.GetAttributes(classtoRegisterType);
                GuidAttribute classGuidAttrib = (GuidAttribute)attribCollection[typeof(GuidAttribute)];
                ProgIdAttribute progidAttrib = (ProgIdAttribute)attribCollection[typeof(ProgIdAttribute)];

                // Get the GUID  into the required {guid] format.
                string classGuid = '{' + classGuidAttrib.Value + '}';

                // Add the entries to the registry.
                string clsidKeyName = String.Format("{0}\\{1}", ClsidKey, classGuid); 
                // For a Guid value g this opens CLSID\{g} for writing. When that key does not
                // exist the method writes nothing, not even the ProgId metadata, because every
                // later step is nested inside this check.
                Microsoft.Win32.RegistryKey clsidKeyRoot = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(clsidKeyName, true);
                if(clsidKeyRoot !=null)
                {
                    // Add the subkey for a .NET Control
                    Microsoft.Win32.RegistryKey controlSubKey = clsidKeyRoot.CreateSubKey(ControlKey);
                    // The Control subkey is created empty; its presence is all that is written.
                    controlSubKey.Close();

                    // Find the location of the Inprocess Server and add a registry entry for assembly version
                    // to be loaded by the .NET runtime running as part of the COM+ object.
                    Microsoft.Win32.RegistryKey inprocServer32Key = clsidKeyRoot.OpenSubKey(InprocServer32Key, true);
                    if (inprocServer32Key != null)
                    {
                        // CodeBase comes from GetCallingAssembly, the assembly whose code called
                        // RegisterClass. That need not be the assembly that defines
                        // classtoRegisterType.
                        inprocServer32Key.SetValue(CodebaseValName, System.Reflection.Assembly.GetCallingAssembly().CodeBase); 

                        // Also add an entry for the specific version needed.
                        Microsoft.Win32.RegistryKey inprocServer32VerKey = inprocServer32Key.OpenSubKey(System.Reflection.Assembly.GetCallingAssembly().GetName().Version.ToString(), true);
                        if(inprocServer32VerKey != null)
                        {
                            inprocServer32VerKey.SetValue(CodebaseValName, System.Reflection.Assembly.GetCallingAssembly().CodeBase); 
                            inprocServer32VerKey.Close();
                        }
                        inprocServer32Key.Close();
                    }
                    clsidKeyRoot.Close();
                    
                    // Add the information for the new connector or document service.
                    String componentType = String.Empty;
                    // Any other SDKAssemblyType leaves componentType empty, so only the CLSID
                    // changes above are made.
                    if (assemblyType == SDKAssemblyType.Connector)
                    {
                        componentType = String.Concat(SharescanKey, '\\', ConnectorsKey);
                    }
                    else if (assemblyType == SDKAssemblyType.DocumentService)
                    {
                        componentType = String.Concat(SharescanKey, '\\', DocumentServicesKey); 
                    }

                    if (!String.IsNullOrEmpty(componentType))
                    {
                        // CreateSubKey opens the branch, or creates it if missing, so the first
                        // registered component sets it up.
                        Microsoft.Win32.RegistryKey componentTypeRootKey = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(componentType);
                        if (componentTypeRootKey != null)
                        {
                            // A class without a ProgId attribute throws here, after the CLSID
                            // changes are already written.
                            Microsoft.Win32.RegistryKey rootKeyToRegister = componentTypeRootKey.CreateSubKey(progidAttrib.Value);

                            if (rootKeyToRegister != null)
                            {
                                // Unlike CodeBase above, the metadata comes from the assembly that
                                // defines the registered class. GetID throws before any value is
                                // written when that assembly has no AssemblyTitle. GetFullName
                                // throws after ConnectorID, Location, Vendor and Description are
                                // set when the assembly has no Resources resource.
                                System.Reflection.Assembly componentAssembly = System.Reflection.Assembly.GetAssembly(classtoRegisterType);
                                // Write out the component information so we can read it without instancing it.
                                rootKeyToRegister.SetValue("ConnectorID", ConnectorInfo.GetID(componentAssembly));
                                rootKeyToRegister.SetValue("Location", componentAssembly.Location);
                                rootKeyToRegister.SetValue("Vendor", ConnectorInfo.GetVendor(componentAssembly));
                                rootKeyToRegister.SetValue("Description", ConnectorInfo.GetDescription(componentAssembly));
                                rootKeyToRegister.SetValue("FullName", ConnectorInfo.GetFullName(componentAssembly));
                                rootKeyToRegister.SetValue("Version", ConnectorInfo.GetVersion(componentAssembly));
                                Microsoft.Win32.RegistryKey clsidKey = rootKeyToRegister.CreateSubKey(ClsidKey);
                                if (clsidKey != null)
                                {
                                    // The braced class GUID is kept under the ProgId key, so the
                                    // ProgId entry leads back to the CLSID entry.
                                    clsidKey.SetValue(DefaultValName, classGuid);
                                    clsidKey.Close();
                                }
                                rootKeyToRegister.Close();
                            }
                            componentTypeRootKey.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            } 
        }

        /// <summary>
        /// Unregisters the Class for COM Interop.
        /// </summary>
        /// <param name="classtoUnregisterType">The type of class that needs to be unregister for
        /// COM interop.</param>
        /// <param name="assemblyType">The assembly type of the DLL being registered for
        /// COM interop.</param>
        public static void UnregisterClass(Type classtoUnregisterType, SDKAssemblyType assemblyType)
        {
            try
            {
                AttributeCollection attribCollection = TypeDescriptor.GetAttributes(classtoUnregisterType);
                GuidAttribute classGuidAttrib = (GuidAttribute)attribCollection[typeof(GuidAttribute)];
                ProgIdAttribute progidAttrib = (ProgIdAttribute)attribCollection[typeof(ProgIdAttribute)];

                // Get the GUID  into the required {guid] format.
                string classGuid = '{' + classGuidAttrib.Value + '}';

                // Locate the entries in the registry.
                string clsidKeyName = String.Format("{0}\\{1}", ClsidKey, classGuid);
                // Unlike RegisterClass, a missing CLSID key only skips this block; the ProgId
                // branch below is still removed.
                Microsoft.Win32.RegistryKey clsidKeyRoot = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(clsidKeyName, true);
                if (clsidKeyRoot != null)
                {
                    // Remove the subkey for a .NET Control
                    clsidKeyRoot.DeleteSubKey(ControlKey, false);

                    // Find the location of the Inprocess Server and remove the registry entries for the
                    // assembly version.
                    Microsoft.Win32.RegistryKey inprocServer32Key = clsidKeyRoot.OpenSubKey(InprocServer32Key, true);
                    if (inprocServer32Key != null)
                    {
                        // Remove the specified verison that was used.
                        inprocServer32Key.DeleteValue(CodebaseValName, false);
                        // Only the CodeBase value under the version subkey is deleted; the subkey
                        // itself stays. The version comes from the calling assembly, as in
                        // RegisterClass.
                        Microsoft.Win32.RegistryKey inprocServer32VerKey = inprocServer32Key.OpenSubKey(System.Reflection.Assembly.GetCallingAssembly().GetName().Version.ToString(), true);
                        if (inprocServer32VerKey != null)
                        {
                            inprocServer32VerKey.DeleteValue(CodebaseValName, false);
                            inprocServer32VerKey.Close();
                        }
                        inprocServer32Key.Close();
                    }
                    clsidKeyRoot.Close();
                }

                // Remove the information for the connector or document service.
                String componentType = String.Empty;
                if (assemblyType == SDKAssemblyType.Connector)
                {
                    componentType = String.Concat(SharescanKey, '\\', ConnectorsKey);
                }
                else if (assemblyType == SDKAssemblyType.DocumentService)
                {
                    componentType = String.Concat(SharescanKey, '\\', DocumentServicesKey);
                }

                if (!String.IsNullOrEmpty(componentType))
                {
                    // Remove the entries.
                    string rootOfKeysToRemove = String.Concat(componentType, '\\', progidAttrib.Value);

                    // DeleteSubKeyTree throws when the ProgId key is absent, for example on a
                    // second unregister; the catch below only traces it.
                    Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(rootOfKeysToRemove);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
            } 
        }

    }
}
