/*
 * Writes log messages to a separate integration log file and also forwards them to an inner error
 * logger. Messages arrive by two routes. Events raised by the integration gate are written as they
 * arrive. The IErrorLogger methods first pass the call, with full caller details, to the wrapped
 * logger and then write a line of the form "timestamp, caller file path, message". Every write
 * goes through AppendMessageToLog, which reads the configured logging level on each call, so a
 * change to that setting applies from the next message onward.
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
    public class AudiateIntegrationLogger : IAudiateIntegrationLogger,  IErrorLogger
    {
        
        public AudiateIntegrationLogger(IAudiateIntegrationGate audiateIntegrationGate, IProgramInfoGate programInfoGate, 
                                        IHardDriveStorage hardDriveStorage, IErrorLogger errorLogger, IEditorConfig editorConfig,
                                        ICamtasiaLogPathProvider camtasiaLogPathProvider)
        {
            _audiateIntegrationGate = audiateIntegrationGate ?? throw new ArgumentNullException(nameof(audiateIntegrationGate));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _hardDriveStorage = hardDriveStorage ?? throw new ArgumentNullException(nameof(hardDriveStorage));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
            _camtasiaLogPathProvider = camtasiaLogPathProvider ?? throw new ArgumentNullException(nameof(camtasiaLogPathProvider));

            // From here on, each LogMessage event from the gate is filtered and appended to the
            // file using the verbosity carried in the event arguments, not a level chosen by this
            // class.
            _audiateIntegrationGate.LogMessage += LogMessageHandler;
        }

        private void LogMessageHandler(object sender, LogMessageEventArgs e)
        {
            AppendMessageToLog(e.Message, e.Verbosity);
        }

        #region TCCore IErrorLogger

        public void LogError(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0)
        {
            _errorLogger.LogError(msg, callerFilePath, callerMemberName, callerLineNumber);

            // The inner logger gets the member name and line number, but the file line keeps only
            // the timestamp, the caller file path and the message.
            AppendMessageToLog(NeverTranslateClass.NeverTranslate($"{LogTimeStamp}, {callerFilePath}, {msg}"), AudiateLoggingVerbosity.Error);
        }

        public void LogWarning(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0)
        {
            _errorLogger.LogWarning(msg, callerFilePath, callerMemberName, callerLineNumber);

            AppendMessageToLog(NeverTranslateClass.NeverTranslate($"{LogTimeStamp}, {callerFilePath}, {msg}"), AudiateLoggingVerbosity.Warning);
        }

        public void LogInformation(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0)
        {
            _errorLogger.LogInformation(msg, callerFilePath, callerMemberName, callerLineNumber);

            // Information calls are written to the file at Warning verbosity, so the filter treats
            // them exactly like warnings.
            AppendMessageToLog(NeverTranslateClass.NeverTranslate($"{LogTimeStamp}, {callerFilePath}, {msg}"), AudiateLoggingVerbosity.Warning);
        }

        public void LogVerbose(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0)
        {
            _errorLogger.LogVerbose(msg, callerFilePath, callerMemberName, callerLineNumber);

            // Verbose calls are written at Information verbosity, which is the level both the
            // Information and Verbose settings map to, so those two settings filter these lines
            // identically.
            AppendMessageToLog(NeverTranslateClass.NeverTranslate($"{LogTimeStamp}, {callerFilePath}, {msg}"), AudiateLoggingVerbosity.Information);
        }

        public void LogException(Exception e, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "", [CallerLineNumber] int callerLineNumber = 0)
        {
            _errorLogger.LogException(e, callerFilePath, callerMemberName, callerLineNumber);

            AppendMessageToLog(NeverTranslateClass.NeverTranslate($"{LogTimeStamp}, {callerFilePath}, {e.GetType()}: {e.Message}"), AudiateLoggingVerbosity.Error);
            // Only the first InnerException is written to this file; any deeper nested exceptions
            // are not.
            if (e.InnerException != null)
            {
                AppendMessageToLog(NeverTranslateClass.NeverTranslate($"{LogTimeStamp}, {callerFilePath}, {e.InnerException.GetType()}: {e.InnerException.Message}"), AudiateLoggingVerbosity.Error);
            }
        }

        #endregion // TCCore IErrorLogger

        private string LogTimeStamp
        {
            // A fixed pattern with milliseconds and the invariant culture give timestamps the same
            // form under every user locale; DateTime.Now means local time, not UTC.
            get { return NeverTranslateClass.NeverTranslate(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) ?? ""); }
        }

        /// <summary>
        /// Verbose and any LoggingLevel value not listed here both map to Information, so there are
        /// fewer file levels than configuration levels.
        /// </summary>
        private static AudiateLoggingVerbosity LoggingLevelToVerbosity(LoggingLevel loggingLevel)
        {
            switch (loggingLevel)
            {
                case LoggingLevel.Off:
                    return AudiateLoggingVerbosity.Off;
                case LoggingLevel.Error:
                    return AudiateLoggingVerbosity.Error;
                case LoggingLevel.Warning:
                    return AudiateLoggingVerbosity.Warning;
                case LoggingLevel.Information:
                    return AudiateLoggingVerbosity.Information;
                case LoggingLevel.Verbose:
                    return AudiateLoggingVerbosity.Information;
                default:
                    return AudiateLoggingVerbosity.Information;
            }
        }

        private void AppendMessageToLog(string message, AudiateLoggingVerbosity verbosity)
        {
            var loggingLevelVerbosity = LoggingLevelToVerbosity(_editorConfig.GeneralConfig.LoggingLevel);

            // The check relies on the numeric order of the AudiateLoggingVerbosity members: a
            // message whose value compares greater than the configured one is dropped, and a
            // message tagged Off is dropped whatever the setting.
            if (verbosity > loggingLevelVerbosity || verbosity == AudiateLoggingVerbosity.Off)
            {
                return;
            }
            
            try
            {
                // The log path is fetched from the provider on every write rather than cached.
                _hardDriveStorage.AppendTextToFile(_camtasiaLogPathProvider.AudiateIntegrationLogPath, message);
            }
            catch (Exception e)
            {
                // Failures go to the inner logger rather than to this class's LogException,
                // because that method calls AppendMessageToLog, which would fail and recurse
                // without end; the exception is swallowed, so callers of the Log methods never see
                // file errors.
                _errorLogger.LogException(e);
            }
        }

        public void LogVersion(string msg, [CallerFilePath] string callerFilePath = "", [CallerMemberName] string callerMemberName = "",
            [CallerLineNumber] int callerLineNumber = 0)
        {
        }

        private readonly IAudiateIntegrationGate _audiateIntegrationGate;
        private readonly IHardDriveStorage _hardDriveStorage;
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IErrorLogger _errorLogger;
        private readonly IEditorConfig _editorConfig;
        private readonly ICamtasiaLogPathProvider _camtasiaLogPathProvider;
    }
}
