using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace DataUp.Excel.Common
{
    public static class Logger
    {

        /// <summary>
        /// Logs the error to the add-in trace source.
        /// </summary>
        /// <param name="exception">Exception instance containing the exception information.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Consume any exception while logging.")]
        public static void LogException(Exception exception)
        {
            // A null exception is ignored.
            if (exception != null)
            {
                try
                {
                    // The local time is prefixed, and only one level of inner exception is
                    // appended.
                    string message = DateTime.Now + " : " + exception.Message;
                    if (exception.InnerException != null)
                    {
                        message = message + " : " + exception.InnerException.Message;
                    }

                    // The exception's hash code serves as the trace event id, so the same instance
                    // logged twice shares an id.
                    Globals.AddinTraceSource.TraceEvent(TraceEventType.Error, exception.GetHashCode(), message);
                }
                // Handling generic exceptions because we do not want exceptions raised by logging to propagate to end user.
                catch (Exception)
                {
                }
            }
        }
    }
}
