using System;
using CamtasiaGeneration.Analytics;
using WPFRecorderInteropTypes;
using WPFRecorderInteropTypes.DataTypes;
using Xunit;

namespace UnitTests.WPFRecorderInteropTypes
{
    public class RecorderInteropTypesTests
    {
        private sealed class CountingHandle : INativeHandle
        {
            public int Releases { get; private set; }
            public IntPtr Handle => new IntPtr(42);
            public void Dispose() => Releases++;
        }

        [Fact]
        public void WindowInformationReleasesItsHandleOnceHoweverOftenDisposed()
        {
            var handle = new CountingHandle();
            var window = new WindowInformation(handle, "Editor", @"C:\app.exe", new IntPtr(7));

            window.Dispose();
            window.Dispose();

            Assert.Equal(1, handle.Releases);
        }

        [Fact]
        public void IntegrityAnchorsStayLastSoTheyCountTheRealValues()
        {
            Assert.Equal((int)AnalyticsCategoryTypes.CATEGORY_NAMES_INTEGRITY_ANCHOR,
                         Enum.GetValues<AnalyticsCategoryTypes>().Length - 1);
            Assert.Equal((int)AnalyticsEventTypes.EVENT_NAMES_INTEGRITY_ANCHOR,
                         Enum.GetValues<AnalyticsEventTypes>().Length - 1);
        }
    }
}
