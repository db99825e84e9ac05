/*
 * Keeps one open append-mode log file per connector ID in a lazily created shared instance and
 * writes UTF-16 text lines to it. Init resolves the connector ID and writeable root from an
 * assembly, opens "<root>\Log\<id>.log", registers the stream under that ID and writes a connector
 * information header. WriteLine then looks the stream up by ID. Init must run before WriteLine for
 * a given ID, because WriteLine silently drops messages for IDs with no registered stream. The
 * exception overload formats the exception and routes it to the same file.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Reflection;

namespace obleVex
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AdminTrace
    {
        #region Fields
        //initialize variable for holding dictionary of log files for each connector
        private Dictionary<string, FileStream> _logFilesDict = new Dictionary<string, FileStream>();

        //defines extension for trace files
        private const string _traceFileExtension = ".log";

        //Folder name for trace files
        private const string _traceFolderName = "Log";

        //Singleton variable
        private static AdminTrace _traceInstance = null;


        #endregion

        #region Properties

        /// <summary>
        /// Singleton for Admin Trace class
        /// </summary>
        private static AdminTrace Instance
        {
            get
            {
                // Created on first access. Every static method works through this one instance, so
                // all connectors in the process share one dictionary of streams.
                if (_traceInstance == null)
                {
                    _traceInstance = new AdminTrace();
                }
                return _traceInstance;
            }
        }
        #endregion

        #region Init

        /// <summary>
        /// Initializes AdminTrace local folder
        /// </summary>
        /// <returns>true, if successfully initialized, false otherwise</returns>
        public static bool Init()
        {
            // Gets the assembly that called Init(), so a connector calling the parameterless
            // overload logs under its own ID.
            Assembly sdkAssembly = Assembly.GetCallingAssembly();
            return Init(sdkAssembly);
        }

        /// <summary>
        /// Initializes AdminTrace local folder
        /// </summary>
        /// <param name="sdkAssembly">Caller assembly</param>
        /// <returns>true, if successfully initialized, false otherwise</returns>
        public static bool Init(Assembly sdkAssembly)
        {
            if (sdkAssembly == null)
            {
                return false;
            }

            String uniqueConnectorID = ConnectorInfo.GetID(sdkAssembly);
            
            // Without an ID there is no file name to build, so initialization fails before
            // touching the disk.
            if (String.IsNullOrEmpty(uniqueConnectorID))
            {
                return false;
            }

            // Writing log files to the Log folder under the connector's writeable root path
            String traceFilesFolderPath = Path.Combine(ConnectorInfo.GetWriteableRootPath(sdkAssembly), _traceFolderName);

            // Example: ID "abc" with writeable root R opens R\Log\abc.log.
            bool traceInitResult = AdminTrace.Init(uniqueConnectorID, traceFilesFolderPath);
            if (traceInitResult)
            {
                // The header goes through the ID-based WriteLine, which works only now that the
                // stream is registered. Its leading blank line and dashes separate it from earlier
                // sessions appended to the same file.
                WriteLine(AdminTrace.GetConnectorInfo(sdkAssembly), uniqueConnectorID);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Implementation of Init function
        /// </summary>
        /// <param name="filePath">Folder path</param>
        /// <param name="connectorId">Connector ID</param>
        /// <returns>true, if successfully initialized, false otherwise</returns>
        public static bool Init(String connectorId, string filePath)
        {

            try
            {
                // CreateDirectory also creates missing parent folders; the Exists check just skips
                // the call when the folder is already there.
                if (!Directory.Exists(filePath))
                {                    
                    Directory.CreateDirectory(filePath);
                }

                String logFilename =  Path.Combine(filePath, string.Format("{0}{1}", connectorId, _traceFileExtension));
                // Append creates the file if it is missing and positions at its end, so earlier
                // sessions are kept. FileShare.ReadWrite lets other handles read or write the file
                // while it stays open here.
                FileStream file = new FileStream(logFilename, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);

                // The stream stays open and is reused by every later WriteLine for this ID. A
                // second Init for the same ID closes and replaces the registered entry.
                FileStream previous;
                if (Instance._logFilesDict.TryGetValue(connectorId, out previous))
                    previous.Close();
                Instance._logFilesDict[connectorId] = file;

                return true;
            }
            catch (System.Exception e)
            {
                // No log file is available at this point, so the failure goes only to the
                // diagnostics trace and the method returns false.
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }

            return false;
        }

        #endregion

        #region WriteLine

        /// <summary>
        /// Trace message to a local file
        /// </summary>
        /// <param name="message">Log message</param>
        /// <param name="connectorId">connector Id</param>
        public static void WriteLine(string message, string connectorId)
        {
            FileStream file = null;
            // Unknown IDs are ignored without error. A null ID makes TryGetValue throw
            // ArgumentNullException.
            if (Instance._logFilesDict.TryGetValue(connectorId, out file))
            {
                String messageToTrace = message + "\r\n";
                // Encoding.Unicode writes UTF-16 little-endian with no byte order mark, two bytes
                // per char: "ok\r\n" becomes 8 bytes.
                file.Write(System.Text.Encoding.Unicode.GetBytes(messageToTrace), 0, Encoding.Unicode.GetByteCount(messageToTrace));
                // Flushing after every line puts each message on disk at once instead of waiting
                // for the buffer to fill.
                file.Flush();
            }
        }

        /// <summary>
        /// Trace message to a local file
        /// </summary>
        /// <param name="message">Log message</param>
        public static void WriteLine(string message)
        {
            // GetCallingAssembly identifies the caller's assembly, so the message lands in that
            // connector's log.
            String uniqueConnectorID = ConnectorInfo.GetID(Assembly.GetCallingAssembly());
            WriteLine(message, uniqueConnectorID);
        }

        /// <summary>
        /// Trace exception to log file
        /// </summary>
        /// <param name="exception">A given exception object to trace</param>
        /// <param name="assembly">The assembly of the calling function</param>
        internal static void WriteLine(Exception exception, Assembly assembly)
        {
            // A null assembly cannot yield an ID, so the exception is dropped.
            if (assembly == null) return;

            String exceptionString = SDKTrace.FormatException(exception);
            String id = ConnectorInfo.GetID(assembly);
            AdminTrace.WriteLine(exceptionString, id);
        }

        /// <summary>
        /// Connector Information
        /// </summary>
        /// <param name="sdkAssembly">assembly object</param>
        /// <returns></returns>
        private static string GetConnectorInfo(Assembly sdkAssembly)
        {
            // "G" is the current culture's short date plus long time pattern.
            string timeNow = DateTime.Now.ToString("G");
            string informationType = "Connector Information";

            // Only the heading text depends on the assembly type; the listed fields are the same
            // for both kinds.
            if (ConnectorInfo.GetAssemblyType(sdkAssembly) == SDKAssemblyType.DocumentService)
            {
                informationType = "Document Service Information";
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("");
            sb.AppendLine("--------------------------------------------------------------");
            sb.AppendLine(string.Format("{0} - {1}", timeNow, informationType));
            sb.AppendLine(string.Format("ID:.....................{0}", ConnectorInfo.GetID(sdkAssembly)));
            sb.AppendLine(string.Format("Vendor:.................{0}", ConnectorInfo.GetVendor(sdkAssembly)));
            sb.AppendLine(string.Format("Version:................{0}", ConnectorInfo.GetVersion(sdkAssembly)));
            sb.AppendLine(string.Format("Location:...............{0}", sdkAssembly.Location));
            sb.AppendLine(string.Format("Root Path:..............{0}", ConnectorInfo.GetRootPath(sdkAssembly)));
            sb.AppendLine(string.Format("Writeable Root Path:....{0}", ConnectorInfo.GetWriteableRootPath(sdkAssembly)));
            sb.AppendLine(string.Format("Data Path:..............{0}", ConnectorInfo.GetDataPath(sdkAssembly)));
            sb.AppendLine(string.Format("Images Path:............{0}", ConnectorInfo.GetImagesPath(sdkAssembly)));            
            sb.AppendLine("--------------------------------------------------------------");
            
            return sb.ToString();
        }

        #endregion
    }
}
