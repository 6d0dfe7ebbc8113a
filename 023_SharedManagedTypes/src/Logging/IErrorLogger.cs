/*
 * Declares the logging contract, with one method per level plus one for exceptions. Each method
 * ends with three optional parameters marked with caller-info attributes, so the compiler supplies
 * the calling file path, member name and line number while callers pass only the message or
 * exception.
 */
using System;
using System.Runtime.CompilerServices;

namespace SharedManagedTypes.Logging
{
    public interface IErrorLogger
    {
        void LogError(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0);
        void LogWarning(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0);
        void LogInformation(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0);
        void LogVerbose(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0);
        /// <summary>
        /// Takes the Exception object rather than text, so each implementation decides how to
        /// render it.
        /// </summary>
        void LogException(Exception e, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0);
    }
}
