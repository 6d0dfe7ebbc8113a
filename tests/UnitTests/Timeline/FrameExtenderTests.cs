using System.Linq;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using WPFTimeline.ViewModel.MediaViewModel;
using Xunit;

namespace UnitTests.Timeline
{
    /// <summary>
    /// Trimming a clip's edge past its media extends the edge frame through the engine's track gate:
    /// only at the left and right edges, and only where the track allows it.
    /// </summary>
    public class FrameExtenderTests
    {
        [Fact]
        public void EdgeTrimExtendsTheFrameThroughTheTrackGateOnlyAtAllowedSideEdges()
        {
            var (track, gate) = Recorder<ITrack>.Create();
            bool allowed = true;
            gate.Answer(nameof(ITrack.CanEdgeExtendFrame), _ => allowed);
            var extender = new FrameExtender(track);

            extender.StartExtendFrame();
            extender.EdgeExtendFrame(DragPosition.RIGHT, true);
            extender.EdgeExtendFrame(DragPosition.Middle, false);
            allowed = false;
            extender.EdgeExtendFrame(DragPosition.LEFT, false);
            extender.EndExtendFrame(false);

            Assert.Equal(new[] { "StartExtendFrame", "CanEdgeExtendFrame", "EdgeExtendFrame", "CanEdgeExtendFrame", "EndExtendFrame" },
                gate.Calls.Select(c => c.Name));
            Assert.Equal(new object[] { DragPosition.RIGHT, true }, gate.ArgsOf(nameof(ITrack.EdgeExtendFrame)));
            Assert.Equal(new object[] { false }, gate.ArgsOf(nameof(ITrack.EndExtendFrame)));
        }
    }
}
