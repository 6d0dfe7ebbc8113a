/*
 * Connects crash detection to analytics. Initialize subscribes to the injected reporter's
 * CrashDetected event. Each raised event calls the delegate to get a crash analytics service, then
 * calls TrackCrash on it. The delegate runs on every crash, not once in the constructor, so the
 * service is looked up at crash time.
 */
using System;

using CrashReporting;

namespace WPFSharedFiles.Analytics
{
    public class ReveneraCrashReporter : IReveneraCrashReporter
    {
        private readonly ICrashReporter _crashReporter;
        private readonly GetCrashAnalyticsFunction _getCrashAnalyticsFunction;

        public ReveneraCrashReporter(
            ICrashReporter crashReporter,
            GetCrashAnalyticsFunction getCrashAnalyticsFunction)
        {
            _crashReporter = crashReporter ?? throw new ArgumentNullException(nameof(crashReporter));
            _getCrashAnalyticsFunction = getCrashAnalyticsFunction ?? throw new ArgumentNullException(nameof(getCrashAnalyticsFunction));
        }

        public void Initialize()
        {
            // Each call adds another subscription, so calling Initialize twice would track one
            // crash twice.
            _crashReporter.CrashDetected += OnCrashDetected;
        }

        private void OnCrashDetected(object sender, EventArgs e)
        {
            // Exceptions from getting the service or from tracking are swallowed, so they do not
            // spread out of the crash event.
            try
            {
                _getCrashAnalyticsFunction().TrackCrash();
            }
            catch
            {
                //should not fail
            }
        }
    }
}
