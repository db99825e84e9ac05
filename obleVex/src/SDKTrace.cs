/*
 * Extension methods that send a string or a formatted exception to the product trace log and, when
 * asked, to an attached debugger. Every trace write first asks IsTracingEnabled, which reads a
 * per-thread flag from a thread data slot held by ShareScanManagerComm. The public overloads pick
 * the trace source from the assembly that called them. The internal WriteLineSDK overloads take it
 * from a second thread slot and always also log to the debugger. The last argument to
 * WriteLineWithMethodNameLineNo is a frame number, 2 by default, which some internal overloads let
 * the caller choose.
 */
using System;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Runtime.InteropServices;
using aldeNexTracing;
using Trace = aldeNexTracing.Trace;
using TraceSourceType = obleVex.SDKAssemblyType;

namespace obleVex
{
    [ComVisible(false)]
    public static class SDKTrace
    {
        /// <summary>
        /// Frame number passed by the overloads that take none.
        /// </summary>
        private static int _sdkCallFrameNo = 2;

        /// <summary>
        /// Tracing is off when the slot was never allocated, off when this thread stored false in
        /// it, and on otherwise, including for a thread that stored nothing there (null data).
        /// </summary>
        internal static bool IsTracingEnabled()
        {
            if (ShareScanManagerComm.localSlotForTracing != null)
            {
                object isTracingEnabled = Thread.GetData(ShareScanManagerComm.localSlotForTracing);
                if (isTracingEnabled != null && ((bool)isTracingEnabled) == false)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Extension on string, so callers can write "text".WriteLine(); nothing is written when
        /// tracing is off for this thread.
        /// </summary>
        public static void WriteLine(this string message)
        {
			if(SDKTrace.IsTracingEnabled())
			{
            	// GetCallingAssembly returns the assembly of the method that called WriteLine, and
            	// ConnectorInfo maps that assembly to a trace source.
            	TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(Assembly.GetCallingAssembly());

				Trace.WriteLineWithMethodNameLineNo(message, Thread.CurrentThread.ManagedThreadId, traceSourceType, _sdkCallFrameNo);
			}
        }

        public static void WriteLine(this string message, bool outputToDebugger)
        {
            if (SDKTrace.IsTracingEnabled())
            {
                TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(Assembly.GetCallingAssembly());
                Trace.WriteLineWithMethodNameLineNo(message, Thread.CurrentThread.ManagedThreadId, traceSourceType, _sdkCallFrameNo);
            }

            // Debugger output does not depend on the tracing flag, so it appears even when the
            // trace log is off.
            if (outputToDebugger == true)
            {
                Debugger.Log(0, "", message + "\n");
            }
        }

        public static void WriteLine(this Exception exception)
        {
            if (SDKTrace.IsTracingEnabled())
            {
                TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(Assembly.GetCallingAssembly());

                Trace.WriteLineWithMethodNameLineNo(SDKTrace.FormatException(exception), Thread.CurrentThread.ManagedThreadId, traceSourceType, _sdkCallFrameNo);
            }
        }

        public static void WriteLine(this Exception exception, bool outputToDebugger)
        {
            // Formatted once before the tracing check, so the log and the debugger get the same
            // text.
            string exceptionMessage = SDKTrace.FormatException(exception);

            if(SDKTrace.IsTracingEnabled())
            {
                TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(Assembly.GetCallingAssembly());
                Trace.WriteLineWithMethodNameLineNo(exceptionMessage, Thread.CurrentThread.ManagedThreadId, traceSourceType, _sdkCallFrameNo);
            }

            if (outputToDebugger == true)
            {
                Debugger.Log(0, "", exceptionMessage + "\n");
            }
        }

        /// <summary>
        /// Same as WriteLine(message, outputToDebugger), except that the caller chooses the frame
        /// number given to the trace writer.
        /// </summary>
        internal static void WriteLine(this string message, bool outputToDebugger, int frameNo)
        {
            if (SDKTrace.IsTracingEnabled())
            {
                TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(Assembly.GetCallingAssembly());
                Trace.WriteLineWithMethodNameLineNo(message, Thread.CurrentThread.ManagedThreadId, traceSourceType, frameNo);
            }

            if (outputToDebugger == true)
            {
                Debugger.Log(0, "", message + "\n");
            }
        }

        internal static void WriteLineSDK(this Exception exception)
        {
            string exceptionMessage = FormatException(exception);

            if (SDKTrace.IsTracingEnabled())
            {
                // Used when ShareScanManagerComm has no trace-source slot or this thread stored
                // nothing in it; otherwise the value stored in this thread's slot replaces it.
                TraceSourceType traceSourceType = (TraceSourceType)1000;
                if (ShareScanManagerComm.LocalSlotForTraceSourceType != null)
                    traceSourceType = (TraceSourceType)(Thread.GetData(ShareScanManagerComm.LocalSlotForTraceSourceType) ?? traceSourceType);

                Trace.WriteLineWithMethodNameLineNo(exceptionMessage, Thread.CurrentThread.ManagedThreadId, traceSourceType, _sdkCallFrameNo);
            }

            // Unlike the public overloads, the SDK variants log to the debugger every time.
            Debugger.Log(0, "", exceptionMessage + "\n");
        }

        internal static void WriteLineSDK(this Exception exception, int frameNo)
        {
            string exceptionMessage = FormatException(exception);
            
            if (SDKTrace.IsTracingEnabled())
            {
                TraceSourceType traceSourceType = (TraceSourceType)1000;
                if (ShareScanManagerComm.LocalSlotForTraceSourceType != null)
                    traceSourceType = (TraceSourceType)(Thread.GetData(ShareScanManagerComm.LocalSlotForTraceSourceType) ?? traceSourceType);

                Trace.WriteLineWithMethodNameLineNo(exceptionMessage, Thread.CurrentThread.ManagedThreadId, traceSourceType, frameNo);
            }

            Debugger.Log(0, "", exceptionMessage + "\n");
        }

        internal static void WriteLineSDK(this Exception exception, TraceLevel traceLevel)
        {
            (traceLevel + ": " + FormatException(exception)).WriteLineSDK(3);
        }

        internal static void WriteLineSDK(this string message)
        {
            if (SDKTrace.IsTracingEnabled())
            {
                TraceSourceType traceSourceType = (TraceSourceType)1000;
                if (ShareScanManagerComm.LocalSlotForTraceSourceType != null)
                    traceSourceType = (TraceSourceType)(Thread.GetData(ShareScanManagerComm.LocalSlotForTraceSourceType) ?? traceSourceType);

                Trace.WriteLineWithMethodNameLineNo(message, Thread.CurrentThread.ManagedThreadId, traceSourceType, _sdkCallFrameNo);
            }

            Debugger.Log(0, "", message + "\n");
        }

        internal static void WriteLineSDK(this string message, int frameNo)
        {
            if (SDKTrace.IsTracingEnabled())
            {
                TraceSourceType traceSourceType = (TraceSourceType)1000;
                if (ShareScanManagerComm.LocalSlotForTraceSourceType != null)
                    traceSourceType = (TraceSourceType)(Thread.GetData(ShareScanManagerComm.LocalSlotForTraceSourceType) ?? traceSourceType);

                Trace.WriteLineWithMethodNameLineNo(message, Thread.CurrentThread.ManagedThreadId, traceSourceType, frameNo);
            }

            Debugger.Log(0, "", message + "\n");
        }

        /// <summary>
        /// Builds multi-line text: the type name, the indented message, any Data entries as "
        /// key=value", then "Stack:" with this exception's stack trace, then the inner exception's
        /// full ToString, which carries its own stack. For example, an InvalidOperationException
        /// with message "Bad state" and no data or inner exception gives
        /// "System.InvalidOperationException", "   Bad state", "Stack:", then the trace lines.
        /// </summary>
        internal static string FormatException(Exception exception)
        {
            // Build out a somewhat reasonable exception message.
            StringBuilder strBuilder = new StringBuilder(exception.GetType().ToString() + "\n", 100);
            strBuilder.AppendLine("   " + exception.Message);

            // The Data section is left out when the dictionary is empty.
            if (exception.Data != null && exception.Data.Count > 0)
            {
                strBuilder.AppendLine("Data:");

                foreach (object key in exception.Data.Keys)
                {
                    strBuilder.AppendLine(String.Format("   {0}={1}", key, exception.Data[key]));
                }
            }

            strBuilder.AppendLine("Stack:");
            // StackTrace is null for an exception that was never thrown, which leaves an empty
            // line here.
            strBuilder.AppendLine(exception.StackTrace);

            if (exception.InnerException != null)
            {
                strBuilder.AppendLine("Inner exception:");
                strBuilder.AppendLine(exception.InnerException.ToString());
            }

            return strBuilder.ToString();
        }
    }
}
