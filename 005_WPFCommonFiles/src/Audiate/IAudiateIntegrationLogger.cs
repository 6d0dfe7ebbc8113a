/*
 * Declares logging at four levels plus exceptions, each carrying caller file, member and line.
 * These parameters have plain defaults and no caller-info attributes here. A call made through
 * this interface therefore gets the defaults unless the caller passes the values itself.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.AudiateIntegration;
using InteropDependencies.Timeline;
using SharedManagedTypes.IOHelpers;
using NeverTranslateNS;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Logging;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Audiate
{
    public interface IAudiateIntegrationLogger
    {
        void LogError(string msg, string callerFilePath = "", string callerMemberName = "", int callerLineNumber = 0);
        void LogWarning(string msg, string callerFilePath = "", string callerMemberName = "", int callerLineNumber = 0);
        void LogInformation(string msg, string callerFilePath = "", string callerMemberName = "", int callerLineNumber = 0);
        void LogVerbose(string msg, string callerFilePath = "", string callerMemberName = "", int callerLineNumber = 0);
        void LogException(Exception e, string callerFilePath = "", string callerMemberName = "", int callerLineNumber = 0);
    }
}
