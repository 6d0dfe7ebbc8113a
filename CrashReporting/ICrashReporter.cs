using System;

namespace CrashReporting
{
    /// <summary>
    /// Tells its listeners that the application has crashed, so they can record it before the
    /// crash report is sent.
    /// </summary>
    public interface ICrashReporter
    {
        event EventHandler CrashDetected;
    }
}
