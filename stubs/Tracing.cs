/*
 * Stand-in for the aldeNex tracing library: writes each trace line, with its time, thread, trace
 * source and the calling method and line, to <LogFolder>\<source>.trace.log.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace aldeNexTracing
{
    public static class Trace
    {
        private static readonly object _lock = new object();

        /// <summary>Folder of the trace files; the application's Log folder unless set.</summary>
        public static string LogFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        public static void WriteLineWithMethodNameLineNo(string message, int threadId, Enum traceSource, int frameNo)
        {
            StackFrame frame = new StackFrame(frameNo, true);
            var method = frame.GetMethod();
            string caller = method == null ? "?" : method.DeclaringType?.Name + "." + method.Name;
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}:{3} {4}", DateTime.Now, threadId, caller, frame.GetFileLineNumber(), message);
            lock (_lock)
            {
                Directory.CreateDirectory(LogFolder);
                File.AppendAllText(Path.Combine(LogFolder, traceSource + ".trace.log"), line + Environment.NewLine);
            }
        }
    }
}

namespace aldeNex.Tracing
{
    internal static class NamespaceMarker { }
}
