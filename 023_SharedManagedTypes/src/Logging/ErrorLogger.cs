/*
 * Forwards each logging call to the matching static Log method and passes only the message or
 * exception. The caller file, member and line values that the compiler fills in are accepted but
 * are not passed on.
 */
using System;
using System.Runtime.CompilerServices;
using ObsaDex.Logging;

namespace SharedManagedTypes.Logging
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of callers that depend on IErrorLogger.
    /// </summary>
    public class ErrorLogger : IErrorLogger
    {
        public void LogError(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0)
        {
            Log.Error(msg);
        }
        /// <summary>
        /// Hands the Exception object itself to Log.Exception rather than a message string.
        /// </summary>
        public void LogException(Exception e, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0)
        {
            Log.Exception(e);
        }
        public void LogWarning(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0)
        {
            Log.Warning(msg);
        }
        public void LogInformation(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0)
        {
            Log.Info(msg);
        }
        /// <summary>
        /// The level names differ between the two APIs: LogInformation maps to Log.Info and
        /// LogVerbose maps to Log.Verbose.
        /// </summary>
        public void LogVerbose(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0)
        {
            Log.Verbose(msg);
        }
    }
}
