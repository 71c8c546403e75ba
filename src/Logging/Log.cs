/*
 * Thin logger that forwards each call to System.Diagnostics.Trace, so messages reach whatever
 * trace listeners the process has configured. Format strings follow string.Format rules.
 */
using System;
using System.Diagnostics;

namespace AutomationManager.Logging
{
    /// <summary>
    /// Writes the library's log messages to the trace listeners.
    /// </summary>
    public class Log
    {
        public void InfoFormat(string format, params object[] args)
        {
            Trace.TraceInformation(format, args);
        }

        public void WarnFormat(string format, params object[] args)
        {
            Trace.TraceWarning(format, args);
        }

        public void ErrorFormat(string format, params object[] args)
        {
            Trace.TraceError(format, args);
        }

        public void Error(string message, Exception exception)
        {
            // The exception is formatted through its ToString, so its type, message and stack
            // trace follow the message.
            Trace.TraceError("{0} {1}", message, exception);
        }
    }
}
