/*
 * Method and API enter/exit markers go out as plain trace lines, while info and error entries use
 * Trace's typed methods so listeners see their severity.
 */
using System;
using System.Diagnostics;

namespace RENVATEC
{
    /// <summary>
    /// The application's logger: writes each entry to System.Diagnostics.Trace.
    /// </summary>
    public class RENVATECLogger
    {
        public void LogEnter(string methodName)
        {
            Trace.WriteLine("Enter " + methodName);
        }

        public void LogExit(string methodName)
        {
            Trace.WriteLine("Exit " + methodName);
        }

        public void LogBreezeAPIEnter(string apiName)
        {
            Trace.WriteLine("API enter " + apiName);
        }

        public void LogBreezeAPIExit(string apiName)
        {
            Trace.WriteLine("API exit " + apiName);
        }

        public void LogInfo(string message)
        {
            Trace.TraceInformation(message);
        }

        public void LogError(string message, Exception exception)
        {
            // The exception's ToString, with its type, message and stack trace, follows the
            // message on a new line; a null exception writes the message alone.
            Trace.TraceError(exception == null ? message : message + Environment.NewLine + exception);
        }
    }
}
