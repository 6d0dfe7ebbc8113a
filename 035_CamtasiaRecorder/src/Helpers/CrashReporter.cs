using System;
using System.IO;
using CrashReportingDependencies;
using WPFSharedFiles.Analytics;
using WPFSharedFiles.CrashReporting;

namespace CamtasiaRecorder.Helpers
{
    /// <summary>
    /// Starts the native crash handler for the recorder and tracks a crash in the analytics when an
    /// exception goes unhandled.
    /// </summary>
    public sealed class CrashReporter : IDisposable
    {
        private readonly ICrashHandlerFactory _crashHandlerFactory;
        private readonly ICrashAnalyticsService _crashAnalyticsService;
        private ICrashHandler _crashHandler;

        public CrashReporter(ICrashHandlerFactory crashHandlerFactory, ICrashAnalyticsService crashAnalyticsService)
        {
            _crashHandlerFactory = crashHandlerFactory ?? throw new ArgumentNullException(nameof(crashHandlerFactory));
            _crashAnalyticsService = crashAnalyticsService ?? throw new ArgumentNullException(nameof(crashAnalyticsService));
        }

        /// <summary>
        /// Native crash dumps go to the recorder's local application data.
        /// </summary>
        public void InitializeCrashReporting()
        {
            var nativeCrashDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "ObsaDex", "Camtasia", CrashReportingDefines.NativeCrashDirectory);
            _crashHandler = _crashHandlerFactory.Create();
            _crashHandler.Initialize(nativeCrashDirectory, CrashReportingDefines.SubmissionToken);
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                _crashAnalyticsService.TrackCrash();
            }
            catch
            {
                // Tracking must not get in the way of the crash handler.
            }
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            _crashHandler?.Dispose();
        }
    }
}
