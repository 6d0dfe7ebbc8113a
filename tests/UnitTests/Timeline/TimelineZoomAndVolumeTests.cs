/*
 * Checks timeline zoom stepping, ruler tick levels and the master gain path with small doubles.
 * Zoom keeps pixels-per-frame values and marks zooming when set through its zooming property, Gate
 * records the gain sent and can raise the engine's gain-changed event, and Combiner does nothing.
 * The gain tests trace decibels to gain and back through AudioValueCalculator, and the meter test
 * traces decibels through DecibelToLinearScalePercentage.
 */
using System;
using InteropDependencies.AudioAnalyzer;
using InteropDependencies.Project;
using WPFCommonFiles.EventArguments;
using WPFCommonFiles.Interfaces;
using WPFTimeline;
using WPFTimeline.AudioAnalyzer;
using WPFTimeline.DataTypes;
using WPFTimeline.VUMeter;
using Xunit;

namespace UnitTests.Timeline
{
    public class TimelineZoomAndVolumeTests
    {
        private sealed class Zoom : IPixelsPerFrameProvider
        {
            public double PixelsPerFrame { get; set; }
            public double PixelsPerFrameMinimum { get; set; }
            public double PixelsPerFrameMaximum { get; set; }
            public double PixelsPerSecond => 0;
            public bool IsZooming { get; private set; }
            /// <summary>
            /// Only setting through this property flags IsZooming, which lets tests see that the
            /// adjuster used it.
            /// </summary>
            public double PixelsPerFrameWithIsZoomingUpdate { get => PixelsPerFrame; set { PixelsPerFrame = value; IsZooming = true; } }
            public event EventHandler PixelsPerFrameChanged { add { } remove { } }
            public void SetMinimumPixelsPerFrame(double minimumPixelsPerFrame) => PixelsPerFrameMinimum = minimumPixelsPerFrame;
            public void ForceSetPixelsPerFrame(double pixelsPerFrame) => PixelsPerFrame = pixelsPerFrame;
            public long PixelsToFrames(double pixels) => 0;
            public double FramesToPixels(long frames) => 0;
            public long PixelsToTimeUnits(double pixels) => 0;
            public double TimeUnitsToPixels(long time) => 0;
        }

        private sealed class Gate : IAudioAnalyzerGate
        {
            public double? SentGain;
            public event EventHandler<AudioPlaybackMeasurementsCalculatedEventArgs> AudioPlaybackMeasurementsCalculated { add { } remove { } }
            public event EventHandler<TimelineGainChangedEventArgs> TimelineGainChanged;
            public int GetNumberOfAudioChannels() => 2;
            public void SetTimelineGain(double gain) => SentGain = gain;
            /// <summary>
            /// Stands in for the engine reporting a new gain, which the slider is expected to show
            /// without sending it back.
            /// </summary>
            public void Raise(double gain) => TimelineGainChanged?.Invoke(this, new TimelineGainChangedEventArgs(gain));
        }

        private sealed class Combiner : IControlCommandCombiner
        {
            public void BeginCommandCombining() { }
            public void EndCommandCombining(bool discardCommands) { }
        }

        [Fact]
        public void ZoomingInStepsPixelsPerFrameInFifthRootSpace()
        {
            var zoom = new Zoom { PixelsPerFrame = 1, PixelsPerFrameMinimum = 0, PixelsPerFrameMaximum = 32 };

            new TimelineZoomAdjuster(zoom).ZoomIn();

            // The expected value is 1.2 to the fifth, about 2.488, which is what a step of 0.2 on
            // the fifth root of 1 gives.
            Assert.Equal(Math.Pow(1.2, 5), zoom.PixelsPerFrame, 9);
            Assert.True(zoom.IsZooming);
        }

        [Fact]
        public void ZoomStopsAtEitherEndOfTheRange()
        {
            var zoom = new Zoom { PixelsPerFrame = 32, PixelsPerFrameMinimum = 0, PixelsPerFrameMaximum = 32 };
            var adjuster = new TimelineZoomAdjuster(zoom);

            adjuster.ZoomIn();
            // Already at the maximum of 32, zooming in leaves it there.
            Assert.Equal(32, zoom.PixelsPerFrame);

            zoom.PixelsPerFrame = 0.00001;
            adjuster.ZoomOut();
            // Near the minimum of 0, zooming out lands on the minimum itself rather than on a
            // smaller positive value.
            Assert.Equal(0, zoom.PixelsPerFrame);
        }

        [Fact]
        public void RulerLevelsFollowTheFrameRate()
        {
            var ticks = new FrameBasedTimelineTicksProvider();

            ticks.SetFrameRate(30);
            Assert.Equal(3, ticks.TimelineTicks[0].FramesPerMajorTick);
            // At 30 fps, 1800 frames per major tick is one minute.
            Assert.Equal(1800, ticks.TimelineTicks[12].FramesPerMajorTick);
            // The last level at 30 fps is 256 times level 12.
            Assert.Equal(1800 * 256, ticks.TimelineTicks[^1].FramesPerMajorTick);

            ticks.SetFrameRate(50);
            Assert.Equal(25, ticks.TimelineTicks[0].FramesPerMajorTick);

            ticks.SetFrameRate(24);
            Assert.Equal(24, ticks.TimelineTicks[0].FramesPerMajorTick);
            Assert.Equal(18, ticks.TimelineTicks.Count);
        }

        [Fact]
        public void MasterVolumeGoesToTheEngineAsGainAndComesBackAsDecibels()
        {
            var gate = new Gate();
            var slider = new MasterGainSliderViewModel(gate, new AudioValueCalculator(), new Combiner());

            // 20·log10(0.5) is about -6.02 dB, which must reach the gate as gain 0.5.
            slider.Decibels = 20 * Math.Log10(0.5);
            Assert.Equal(0.5, gate.SentGain.Value, 9);

            gate.Raise(0.25);
            // Gain 0.25 comes back as about -12.04 dB.
            Assert.Equal(20 * Math.Log10(0.25), slider.Decibels, 9);

            gate.Raise(0);
            // Zero gain shows as -60.1 with IsNegativeInfinity set, rather than as an infinite
            // slider value.
            Assert.Equal(-60.1, slider.Decibels);
            Assert.True(slider.IsNegativeInfinity);
        }

        [Fact]
        public void GainEchoedByTheEngineIsNotSentBack()
        {
            var gate = new Gate();
            var slider = new MasterGainSliderViewModel(gate, new AudioValueCalculator(), new Combiner());

            gate.Raise(0.5);

            // The raised gain updates only the slider; no SetTimelineGain call follows.
            Assert.Null(gate.SentGain);
        }

        [Fact]
        public void DecibelsBelowTheFloorAreSilence()
        {
            var calculator = new AudioValueCalculator();

            Assert.Equal(0, calculator.ConvertToGain(-61));
            // By 20·log10, gain 0.0001 would be -80 dB, but the result is held at -60.
            Assert.Equal(-60, calculator.ConvertToDecibels(0.0001), 9);
            Assert.True(double.IsNegativeInfinity(calculator.ConvertToDecibels(0.0)));
            // The sign is ignored: -0.5 gives the same decibels as 0.5.
            Assert.Equal(calculator.ConvertToDecibels(0.5f), calculator.ConvertToDecibels(-0.5f));
        }

        [Fact]
        public void MeterFillsItsBandsPiecewise()
        {
            var scale = new DecibelToLinearScalePercentage();

            Assert.Equal(0, scale.Convert(float.NegativeInfinity));
            Assert.Equal(0.0234, scale.Convert(-90), 9);
            // -40 dB is expected to fill the first two bands fully and half of the third.
            Assert.Equal(0.0234 + 0.0687 + 0.5 * 0.2748, scale.Convert(-40), 9);
            Assert.Equal(1.0, scale.Convert(6), 9);
        }
    }
}
