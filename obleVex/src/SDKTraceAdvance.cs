/*
 * Scoped enter/exit tracer that fits a using block. A constructor writes "Enter" (or a custom
 * message) and may start a tick-count timer. SetReturn writes "Exit = value" once, and Dispose
 * writes a plain "Exit" only if no exit line has been written yet. _isReturnTraced is the shared
 * state that limits SetReturn and Dispose to one exit line per scope. Each line goes to both the
 * trace log and the debugger, and only when tracing is on for the thread at that moment.
 */
using System;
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
    public class SDKTraceAdvance : IDisposable
    {
        const string _strEnter = "Enter";
        const string _strExit = "Exit";
        const string _strExit1 = "Exit = ";
        const string _strElapsedTime = "Elapsed Time since Enter = ";
        bool _disposed = false;
        bool _isReturnTraced = false;
        bool _enableElapsedTimeTrace = false;
        /// <summary>
        /// Set by three of the four constructors, and only when tracing is on at construction;
        /// otherwise it stays 0 and _enableElapsedTimeTrace stays false, so no duration is ever
        /// computed from it.
        /// </summary>
        int _startTickCount = 0;
        Assembly _disposingAssembly = null;

        public SDKTraceAdvance()
        {
            if (SDKTrace.IsTracingEnabled())
            {
                _enableElapsedTimeTrace = false;

                _startTickCount = Environment.TickCount;

                TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(Assembly.GetCallingAssembly());

                Trace.WriteLineWithMethodNameLineNo(_strEnter, Thread.CurrentThread.ManagedThreadId, traceSourceType, 2);

                Debugger.Log(0, "", _strEnter + "\n");
            }
        }

        /// <summary>
        /// This overload starts no timer and leaves elapsed-time tracing off, so exit lines never
        /// carry a duration.
        /// </summary>
        public SDKTraceAdvance(string message)
        {
            if (SDKTrace.IsTracingEnabled())
            {
                TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(Assembly.GetCallingAssembly());

                Trace.WriteLineWithMethodNameLineNo(message, Thread.CurrentThread.ManagedThreadId, traceSourceType, 2);

                Debugger.Log(0, "", message + "\n");
            }
        }

        public SDKTraceAdvance(bool enableElapsedTimeTrace)
        {
            if (SDKTrace.IsTracingEnabled())
            {
                _enableElapsedTimeTrace = enableElapsedTimeTrace;

                _startTickCount = Environment.TickCount;

                TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(Assembly.GetCallingAssembly());

                Trace.WriteLineWithMethodNameLineNo(_strEnter, Thread.CurrentThread.ManagedThreadId, traceSourceType, 2);

                Debugger.Log(0, "", _strEnter + "\n");
            }
        }

        public SDKTraceAdvance(string message, bool enableElapsedTimeTrace)
        {
            if (SDKTrace.IsTracingEnabled())
            {
                _enableElapsedTimeTrace = enableElapsedTimeTrace;

                _startTickCount = Environment.TickCount;

                TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(Assembly.GetCallingAssembly());

                Trace.WriteLineWithMethodNameLineNo(message, Thread.CurrentThread.ManagedThreadId, traceSourceType, 2);

                Debugger.Log(0, "", message + "\n");
            }
        }

        /// <summary>
        /// Pass-through for return statements, as in return tracer.SetReturn(result); the value is
        /// formatted with its ToString, so null prints nothing after "Exit = ". Only the first call
        /// made while tracing is on writes, and later calls just return the value.
        /// </summary>
        public T SetReturn<T>(T value)
        {
            if (SDKTrace.IsTracingEnabled() && _isReturnTraced == false)
            {
                TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(Assembly.GetCallingAssembly());

                string message = String.Empty;

                if (_enableElapsedTimeTrace)
                    message = String.Format("{0}{1}, {2}", _strExit1, value, GetElapsedTime());
                else
                    message = String.Format("{0}{1}", _strExit1, value);

                Trace.WriteLineWithMethodNameLineNo(message, Thread.CurrentThread.ManagedThreadId, traceSourceType, 2);
                Debugger.Log(0, "", message + "\n");

                _isReturnTraced = true;
            }

            return value;
        }

        /// <summary>
        /// Writes an "Exit, ..." line with the duration but does not set _isReturnTraced, so
        /// Dispose still writes its own Exit line afterwards.
        /// </summary>
        public void WriteLineElapsedTime()
        {
            if (SDKTrace.IsTracingEnabled() && _enableElapsedTimeTrace)
            {
                TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(Assembly.GetCallingAssembly());

                string message = String.Format("{0}, {1}", _strExit, GetElapsedTime());

                Trace.WriteLineWithMethodNameLineNo(message, Thread.CurrentThread.ManagedThreadId, traceSourceType, 2);
                Debugger.Log(0, "", message + "\n");
            }
        }

        /// <summary>
        /// Whole seconds only: the int division truncates, so 2750 ms becomes 2 and, with the N
        /// format, "Elapsed Time since Enter = 2.00 sec" in a culture that uses a dot. The int
        /// subtraction is unchecked by default, so it stays correct across an Environment.TickCount
        /// wraparound.
        /// </summary>
        string GetElapsedTime()
        {
            return String.Format("{0}{1:N} sec", _strElapsedTime, ((Environment.TickCount - _startTickCount) / 1000));
        }

        public void Dispose()
        {
            // Dispose(bool) is called from here, so the user's assembly is taken at this frame.
            _disposingAssembly = Assembly.GetCallingAssembly();
            Dispose(true);
            // Take yourself off the Finalization queue
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first Dispose can write, because _disposed is set after the check and later
        /// calls then do nothing. Frame number 3 is one more than the other calls here, matching
        /// the extra Dispose() frame between the caller's code and this method.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this._disposed)
            {
                if (disposing && SDKTrace.IsTracingEnabled() && _isReturnTraced == false)
                {
                    TraceSourceType traceSourceType = ConnectorInfo.GetTraceSourceType(_disposingAssembly ?? Assembly.GetCallingAssembly());

                    string message = String.Empty;

                    if (_enableElapsedTimeTrace)
                        message = String.Format("{0}, {1}", _strExit, GetElapsedTime());
                    else
                        message = _strExit;

                    Trace.WriteLineWithMethodNameLineNo(message, Thread.CurrentThread.ManagedThreadId, traceSourceType, 3);
                    Debugger.Log(0, "", message + "\n");
			  
                    _isReturnTraced = true;
                }
            }
            this._disposed = true;
        }

    }
}
