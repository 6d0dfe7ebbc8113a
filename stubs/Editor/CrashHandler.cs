// Stand-in for the native engine's crash handler, which detects the editor's crashes: here a crash is
// an exception that goes unhandled in the editor's process. No dump is written and nothing is sent.
using System;
using CrashReporting;

namespace Editor
{
    public class CrashHandler : ICrashReporter
    {
        public CrashHandler()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => ReportCrash();
        }

        public event EventHandler CrashDetected;

        /// <summary>
        /// What the engine does on a crash: it tells the listeners before the report would be sent.
        /// </summary>
        public void ReportCrash()
        {
            CrashDetected?.Invoke(this, EventArgs.Empty);
        }
    }
}
