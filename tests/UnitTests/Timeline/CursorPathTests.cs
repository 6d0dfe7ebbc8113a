/*
 * Builds a cursor-path keyframe view model over recorded interfaces, with 1000 time units per
 * frame and a clip starting at global frame 100. It checks the keyframe's placement, its
 * parametric frame and time, and the calls its drag and selection make on the gate.
 */
using InteropDependencies;
using InteropDependencies.CursorPath;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.CursorPath;
using WPFTimeline.Interfaces;
using WPFTimeline.Media;
using Xunit;

namespace UnitTests.Timeline
{
    /// <summary>
    /// A cursor-path keyframe on the timeline: it sits at the clip start plus its frame, the
    /// keyframe panel reads its frame and time, and its drag and selection reach the engine's
    /// cursor-path gate.
    /// </summary>
    public class CursorPathTests
    {
        [Fact]
        public void CursorPathKeyframeDragAndSelectionReachTheCursorPathGate()
        {
            var (gate, gateCalls) = Recorder<ICursorPathGate>.Create();
            var (rates, ratesCalls) = Recorder<IProjectRatesProvider>.Create();
            // Parametric times and drag deltas are frames times this value: frame 10 gives 10000,
            // and a 3-frame drag gives 3000.
            ratesCalls.Answer("get_DurationPerFrame", _ => 1000L);
            var (times, timesCalls) = Recorder<IMediaTimeDetails>.Create();
            timesCalls.Answer("get_GlobalStartFrame", _ => 100L);
            var (pixels, _) = Recorder<IPixelsPerFrameProvider>.Create();
            var (commands, _) = Recorder<ITimelineCommandProvider>.Create();
            var media = new ObjectId(7);
            var keyframe = new CursorPathKeyframeViewModel(gate, pixels, rates, commands, times)
            {
                ParentMediaId = media,
                Id = new ObjectId(9),
                KeyframeFrame = 10
            };
            global::WPFCommonFiles.Interfaces.IVirtualizingKeyframe placed = keyframe;

            // Clip start 100 plus keyframe frame 10.
            Assert.Equal(110, keyframe.GlobalKeyframeFrame);
            Assert.Equal((10L, 10000L), (placed.KeyframeParametricFrame, placed.KeyframeParametricTime));
            keyframe.Drag(3);
            Assert.Equal(new object[] { 3000L }, gateCalls.ArgsOf(nameof(ICursorPathGate.DragSelectedKeyframes)));
            keyframe.SetIsSelected(true, true);
            // The gate gets the parent media id and the keyframe id ahead of both flags.
            Assert.Equal(new object[] { media, new ObjectId(9), true, true }, gateCalls.ArgsOf(nameof(ICursorPathGate.SetKeyframeIsSelected)));
        }
    }
}
