using InteropDependencies;
using InteropDependencies.PathEdit;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.Media;
using WPFTimeline.PathEdit;
using Xunit;

namespace UnitTests.Timeline
{
    /// <summary>
    /// A media-path keyframe on the timeline: its drag reaches the engine's path gate in time units,
    /// its selection goes through the gate for its media, and it sits at the clip start plus its frame.
    /// </summary>
    public class PathEditTests
    {
        [Fact]
        public void MediaPathKeyframeDragAndSelectionReachThePathGate()
        {
            var (gate, gateCalls) = Recorder<IPathEditGate>.Create();
            var (rates, ratesCalls) = Recorder<IProjectRatesProvider>.Create();
            ratesCalls.Answer("get_DurationPerFrame", _ => 1000L);
            var (times, timesCalls) = Recorder<IMediaTimeDetails>.Create();
            timesCalls.Answer("get_GlobalStartFrame", _ => 100L);
            var (pixels, _) = Recorder<IPixelsPerFrameProvider>.Create();
            var (commands, _) = Recorder<ITimelineCommandProvider>.Create();
            var media = new ObjectId(7);
            var keyframe = new PathEditKeyframeViewModel(gate, pixels, rates, commands, times, new MediaPathSegmentEditor(gate))
            {
                ParentMediaId = media,
                Id = new ObjectId(9),
                KeyframeParametricFrame = 10
            };

            Assert.Equal(110, keyframe.GlobalKeyframeFrame);
            keyframe.Drag(3);
            Assert.Equal(new object[] { 3000L }, gateCalls.ArgsOf(nameof(IPathEditGate.DragSelectedMediaPathPoints)));
            keyframe.SetIsSelected(true, false);
            Assert.Equal(new object[] { media, new ObjectId(9), true, false }, gateCalls.ArgsOf(nameof(IPathEditGate.SetKeyframeIsSelected)));
        }
    }
}
