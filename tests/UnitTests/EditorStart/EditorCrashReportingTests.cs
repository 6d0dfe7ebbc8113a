using System.IO;
using Editor;
using WPFCamtasia.Initialization;
using WPFSharedFiles.Analytics;
using Xunit;

namespace UnitTests.EditorStart
{
    /// <summary>
    /// A crash that the engine's crash handler detects, tracked by the crash reporter that the start
    /// initializes.
    /// </summary>
    public class EditorCrashReportingTests
    {
        [Fact]
        public void ACrashDetectedByTheEngineIsTrackedOnceInTheAnalytics()
        {
            var engine = new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var reporter = EditorComposition.CreateContainer(engine.Gates).Resolve<IReveneraCrashReporter>();

            engine.CrashHandler.ReportCrash();
            Assert.Empty(engine.AnalyticsGate.Tracked);

            reporter.Initialize();
            engine.CrashHandler.ReportCrash();

            Assert.Equal(new[] { "Performance/Application_Crashed" }, engine.AnalyticsGate.Tracked);
        }
    }
}
