/*
 * Reads identity data from a component assembly and builds folder paths from it. Each query has
 * three forms. A static overload takes an Assembly, a static overload taking a Type forwards that
 * type's assembly, and an instance overload uses the assembly fixed by the constructor from a
 * ProgID, an assembly or a type. The id is the AssemblyTitle, and the writable, Data and Images
 * paths and the full name all start from it, so an assembly without a title makes each of them
 * throw. Paths are only computed; no folder is created or checked for existence.
 */
namespace obleVex
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.InteropServices;
    using aldeNexTracing;
    using TraceSourceType = obleVex.SDKAssemblyType;

    /// <summary>
    /// Provides information about a connector or document service assembly,
    /// such as its id, description, vendor, version and the paths it uses.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class ConnectorInfo
    {
        /// <summary>
        /// Placed between CommonApplicationData and the id. Example: an id X gives
        /// &lt;CommonApplicationData&gt;\SCANVENDOR\ShareScan\Connectors\X.
        /// </summary>
        private const string shareScanConnectorTempFolderName = "SCANVENDOR\\ShareScan\\Connectors";

        /// <summary>
        /// The assembly the information is read from.
        /// </summary>
        protected Assembly ConnectorAssembly
        {
            // Set only by the constructors; every instance overload passes it to the matching
            // static overload.
            get;
            private set;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="progid">ProgID of a class inside the connector assembly.</param>
        public ConnectorInfo(string progid)
        {
            // throwOnError is true, so an unregistered ProgID throws here instead of leaving a
            // null type.
            Type connectorType = Type.GetTypeFromProgID(progid, true);
            ConnectorAssembly = Assembly.GetAssembly(connectorType);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sourceAssembly">The connector assembly.</param>
        public ConnectorInfo(Assembly sourceAssembly)
        {
            ConnectorAssembly = sourceAssembly;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="callingClassType">A type inside the connector assembly.</param>
        public ConnectorInfo(Type callingClassType)
        {
            // Type-based construction and every Type overload resolve the assembly the same way,
            // so the results match those of the Assembly overloads.
            ConnectorAssembly = Assembly.GetAssembly(callingClassType);
        }

        /// <summary>
        /// Returns the folder the assembly is located in.
        /// </summary>
        public static string GetRootPath(Assembly sourceAssembly)
        {
            // The folder of the first module's file; for a single-file assembly this is the folder
            // holding the DLL.
            Module firstModule = sourceAssembly.GetModules()[0];
            return Path.GetDirectoryName(firstModule.FullyQualifiedName);
        }

        /// <summary>
        /// Returns the folder the assembly of the type is located in.
        /// </summary>
        public static string GetRootPath(Type callingClassType)
        {
            return GetRootPath(callingClassType.Assembly);
        }

        /// <summary>
        /// Returns the folder the connector assembly is located in.
        /// </summary>
        public virtual string GetRootPath()
        {
            return GetRootPath(ConnectorAssembly);
        }

        /// <summary>
        /// Returns the writeable folder for the assembly below the common application data folder.
        /// </summary>
        public static string GetWriteableRootPath(Assembly sourceAssembly)
        {
            string connectorId = GetID(sourceAssembly);
            // The id is used verbatim, spaces included, unlike the underscore form GetFullName
            // falls back to.
            string writeableRootPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), shareScanConnectorTempFolderName), connectorId);
            return writeableRootPath;
        }

        /// <summary>
        /// Returns the writeable folder for the assembly of the type.
        /// </summary>
        public static string GetWriteableRootPath(Type callingClassType)
        {
            return GetWriteableRootPath(callingClassType.Assembly);
        }

        /// <summary>
        /// Returns the writeable folder for the connector assembly.
        /// </summary>
        public virtual string GetWriteableRootPath()
        {
            return GetWriteableRootPath(ConnectorAssembly);
        }

        /// <summary>
        /// Returns the data folder for the assembly.
        /// </summary>
        public static string GetDataPath(Assembly sourceAssembly)
        {
            string writeableRootPath = GetWriteableRootPath(sourceAssembly);
            // Data and Images are siblings below the writable root, e.g. ...\Connectors\X\Data and
            // ...\Connectors\X\Images.
            return Path.Combine(writeableRootPath, "Data");
        }

        /// <summary>
        /// Returns the data folder for the assembly of the type.
        /// </summary>
        public static string GetDataPath(Type callingClassType)
        {
            return GetDataPath(callingClassType.Assembly);
        }

        /// <summary>
        /// Returns the data folder for the connector assembly.
        /// </summary>
        public virtual string GetDataPath()
        {
            return GetDataPath(ConnectorAssembly);
        }

        /// <summary>
        /// Returns the images folder for the assembly.
        /// </summary>
        public static string GetImagesPath(Assembly sourceAssembly)
        {
            string writeableRootPath = GetWriteableRootPath(sourceAssembly);
            return Path.Combine(writeableRootPath, "Images");
        }

        /// <summary>
        /// Returns the images folder for the assembly of the type.
        /// </summary>
        public static string GetImagesPath(Type callingClassType)
        {
            return GetImagesPath(callingClassType.Assembly);
        }

        /// <summary>
        /// Returns the images folder for the connector assembly.
        /// </summary>
        public virtual string GetImagesPath()
        {
            return GetImagesPath(ConnectorAssembly);
        }

        /// <summary>
        /// Returns the id of the assembly, taken from its AssemblyTitle.
        /// </summary>
        public static string GetID(Assembly sourceAssembly)
        {
            // Only the title is read, so two assemblies with the same title share one id and
            // therefore one writable folder.
            AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(sourceAssembly, typeof(AssemblyTitleAttribute), false);
            if (titleAttribute != null)
            {
                return titleAttribute.Title;
            }
            // A plain Exception is thrown, so callers cannot catch this case by a narrower type.
            throw new Exception("GetID: No AssemblyTitle / Id specified");
        }

        /// <summary>
        /// Returns the id of the assembly of the type.
        /// </summary>
        public static string GetID(Type callingClassType)
        {
            return GetID(Assembly.GetAssembly(callingClassType));
        }

        /// <summary>
        /// Returns the id of the connector assembly.
        /// </summary>
        public virtual string GetID()
        {
            return GetID(ConnectorAssembly);
        }

        /// <summary>
        /// Returns the description of the assembly or an empty string.
        /// </summary>
        public static string GetDescription(Assembly sourceAssembly)
        {
            AssemblyDescriptionAttribute descriptionAttribute = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(sourceAssembly, typeof(AssemblyDescriptionAttribute), false);
            if (descriptionAttribute == null)
            {
                // An empty string instead of null lets RegisterClass pass the result straight to
                // RegistryKey.SetValue, which rejects null; GetVendor does the same.
                return "";
            }
            return descriptionAttribute.Description;
        }

        /// <summary>
        /// Returns the description of the assembly of the type.
        /// </summary>
        public static string GetDescription(Type callingClassType)
        {
            return GetDescription(Assembly.GetAssembly(callingClassType));
        }

        /// <summary>
        /// Returns the description of the connector assembly.
        /// </summary>
        public virtual string GetDescription()
        {
            return GetDescription(ConnectorAssembly);
        }

        /// <summary>
        /// Returns the version of the assembly.
        /// </summary>
        public static string GetVersion(Assembly sourceAssembly)
        {
            // The four-part assembly version from the assembly name, e.g. 1.2.0.0.
            return sourceAssembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Returns the version of the assembly of the type.
        /// </summary>
        public static string GetVersion(Type callingClassType)
        {
            return GetVersion(Assembly.GetAssembly(callingClassType));
        }

        /// <summary>
        /// Returns the version of the connector assembly.
        /// </summary>
        public virtual string GetVersion()
        {
            return GetVersion(ConnectorAssembly);
        }

        /// <summary>
        /// Returns the company of the assembly or an empty string.
        /// </summary>
        public static string GetVendor(Assembly sourceAssembly)
        {
            AssemblyCompanyAttribute companyAttribute = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(sourceAssembly, typeof(AssemblyCompanyAttribute), false);
            if (companyAttribute == null)
            {
                return "";
            }
            return companyAttribute.Company;
        }

        /// <summary>
        /// Returns the company of the assembly of the type.
        /// </summary>
        public static string GetVendor(Type callingClassType)
        {
            return GetVendor(Assembly.GetAssembly(callingClassType));
        }

        /// <summary>
        /// Returns the company of the connector assembly.
        /// </summary>
        public virtual string GetVendor()
        {
            return GetVendor(ConnectorAssembly);
        }

        /// <summary>
        /// Returns the full name from the assembly resources, or the id with spaces
        /// replaced by underscores if no full name is present.
        /// </summary>
        public static string GetFullName(Assembly sourceAssembly)
        {
            string connectorId = GetID(sourceAssembly);
            // Example: an id of My Scan gives the fallback My_Scan, used when
            // IDS_ASSEMBLY_FULLNAME is missing or empty.
            string defaultFullName = connectorId.Replace(' ', '_');
            // The base name is looked up first, so an assembly without a Resources resource throws
            // even though a fallback name exists.
            string resourcesBaseName = GetResourcesFileBaseName(sourceAssembly);
            ResourceManager resourceManager = new ResourceManager(resourcesBaseName, sourceAssembly);
            // GetString returns null for a missing key, which the check below treats like an empty
            // string.
            string fullName = resourceManager.GetString("IDS_ASSEMBLY_FULLNAME");
            if (string.IsNullOrEmpty(fullName))
            {
                fullName = defaultFullName;
            }
            return fullName;
        }

        /// <summary>
        /// Returns the full name of the assembly of the type.
        /// </summary>
        public static string GetFullName(Type callingClassType)
        {
            return GetFullName(Assembly.GetAssembly(callingClassType));
        }

        /// <summary>
        /// Returns the full name of the connector assembly.
        /// </summary>
        public virtual string GetFullName()
        {
            return GetFullName(ConnectorAssembly);
        }

        /// <summary>
        /// Returns the assembly type specified by the AssemblyTypeAttribute.
        /// </summary>
        /// <param name="sourceAssembly"></param>
        /// <param name="throwException">throw if no assembly type is specified, otherwise Connector is returned.</param>
        public static SDKAssemblyType GetAssemblyType(Assembly sourceAssembly, bool throwException)
        {
            // The attribute wins when present; otherwise throwException chooses between throwing
            // and the Connector default.
            AssemblyTypeAttribute assemblyTypeAttribute = (AssemblyTypeAttribute)Attribute.GetCustomAttribute(sourceAssembly, typeof(AssemblyTypeAttribute), false);
            if (assemblyTypeAttribute != null)
            {
                return assemblyTypeAttribute.AssemblyType;
            }
            if (throwException)
            {
                throw new Exception("GetAssemblyType: No AssemblyType specified");
            }
            return SDKAssemblyType.Connector;
        }

        /// <summary>
        /// Returns the assembly type of the assembly.
        /// </summary>
        public static SDKAssemblyType GetAssemblyType(Assembly sourceAssembly)
        {
            return GetAssemblyType(sourceAssembly, false);
        }

        /// <summary>
        /// Returns the assembly type of the assembly of the type.
        /// </summary>
        public static SDKAssemblyType GetAssemblyType(Type callingClassType, bool throwException)
        {
            return GetAssemblyType(Assembly.GetAssembly(callingClassType), throwException);
        }

        /// <summary>
        /// Returns the assembly type of the assembly of the type.
        /// </summary>
        public static SDKAssemblyType GetAssemblyType(Type callingClassType)
        {
            return GetAssemblyType(Assembly.GetAssembly(callingClassType), false);
        }

        /// <summary>
        /// Returns the assembly type of the connector assembly.
        /// </summary>
        public virtual SDKAssemblyType GetAssemblyType()
        {
            // This overload never throws for a missing attribute; it returns Connector.
            return GetAssemblyType(ConnectorAssembly);
        }

        /// <summary>
        /// Returns the assembly type of the connector assembly.
        /// </summary>
        public virtual SDKAssemblyType GetAssemblyType(bool throwException)
        {
            return GetAssemblyType(ConnectorAssembly, throwException);
        }

        /// <summary>
        /// Returns the trace source type matching the assembly type.
        /// </summary>
        public static TraceSourceType GetTraceSourceType(Assembly sourceAssembly)
        {
            TraceSourceType traceSourceType = TraceSourceType.Connector;
            // Unlike GetAssemblyType, this reads attributes with inherit true and requires exactly
            // one. Zero attributes, several, or a value other than DocumentService all keep
            // Connector.
            object[] assemblyTypeAttributes = sourceAssembly.GetCustomAttributes(typeof(AssemblyTypeAttribute), true);
            if (assemblyTypeAttributes != null && assemblyTypeAttributes.Length == 1 && ((AssemblyTypeAttribute)assemblyTypeAttributes[0]).AssemblyType == SDKAssemblyType.DocumentService)
            {
                traceSourceType = TraceSourceType.DocumentService;
            }
            return traceSourceType;
        }

        /// <summary>
        /// Returns the trace source type of the assembly of the type.
        /// </summary>
        public static TraceSourceType GetTraceSourceType(Type callingClassType)
        {
            return GetTraceSourceType(Assembly.GetAssembly(callingClassType));
        }

        /// <summary>
        /// Returns the trace source type of the connector assembly.
        /// </summary>
        public virtual TraceSourceType GetTraceSourceType()
        {
            return GetTraceSourceType(ConnectorAssembly);
        }

        /// <summary>
        /// Returns the base name of the Resources file embedded in the assembly.
        /// </summary>
        public static string GetResourcesFileBaseName(Assembly assembly)
        {
            string resourcesBaseName = string.Empty;
            string[] resourceNames = assembly.GetManifestResourceNames();
            foreach (string resourceName in resourceNames)
            {
                // Takes the first manifest resource whose name contains .Resources.resources, in
                // the order GetManifestResourceNames returns them.
                if (resourceName.Contains(".Resources.resources"))
                {
                    // Replace is case-sensitive and removes every .resources, not only the last:
                    // My.Connector.Properties.Resources.resources becomes
                    // My.Connector.Properties.Resources, the base name ResourceManager is given.
                    resourcesBaseName = resourceName.Replace(".resources", string.Empty);
                    break;
                }
            }
            // When no resource name matched, the name is still empty here and an exception is
            // thrown, which GetFullName passes on.
            if (Extensions.IsEmpty(resourcesBaseName))
            {
                throw new Exception("No Resources found.");
            }
            return resourcesBaseName;
        }
    }
}
