using System;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFTimeline;
using WPFTimeline.ViewModel.MediaViewModel;
using Xunit;

namespace UnitTests.Timeline
{
    public class ViewportInfoProviderTests
    {
        // Two pixels a frame; a time unit is a frame.
        private sealed class Zoom : IPixelsPerFrameProvider
        {
            public double PixelsPerFrame => 2;
            public double PixelsPerFrameMinimum => 0.05;
            public double PixelsPerFrameMaximum => 10;
            public double PixelsPerSecond => 0;
            public bool IsZooming => false;
            public double PixelsPerFrameWithIsZoomingUpdate { get; set; }
            public event EventHandler PixelsPerFrameChanged { add { } remove { } }
            public void SetMinimumPixelsPerFrame(double minimumPixelsPerFrame) { }
            public void ForceSetPixelsPerFrame(double pixelsPerFrame) { }
            public long PixelsToFrames(double pixels) => (long)(pixels / 2);
            public double FramesToPixels(long frames) => frames * 2;
            public long PixelsToTimeUnits(double pixels) => (long)(pixels / 2);
            public double TimeUnitsToPixels(long time) => time * 2;
        }

        [Fact]
        public void ReportedPixelsGiveTheViewportFramesAndWhichMediaShows()
        {
            var provider = new ViewportInfoProvider(new Zoom(), new MediaProvider());
            ViewportInfoChangedEventArgs raised = null;
            provider.ViewportInfoChanged += (sender, e) => raised = e;

            provider.SetViewportProperties(100, 300, 0, 350, 2000, 350);

            Assert.Equal(50, provider.ViewportStartFrame);
            Assert.Equal(150, provider.ViewportEndFrame);
            Assert.True(raised.EndFrameChanged);
            Assert.True(provider.IsMediaInHorizontalViewport(140, 400));
            Assert.False(provider.IsMediaInHorizontalViewport(151, 400));
            Assert.False(provider.IsMediaInHorizontalViewport(0, 49));
        }
    }
}
