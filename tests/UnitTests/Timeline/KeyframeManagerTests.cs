using InteropDependencies;
using InteropDependencies.Animations;
using WPFCommonFiles.Interfaces;
using WPFTimeline.Interfaces;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel.KeyframeViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using Xunit;

namespace UnitTests.Timeline
{
    /// <summary>
    /// Keyframe drags on the timeline reach the engine's track gate in the gate's own terms: a
    /// right duration handle is "not the start", an audio level's time goes as whole time units,
    /// and the selection-line drag is for audio levels only.
    /// </summary>
    public class KeyframeManagerTests
    {
        [Fact]
        public void KeyframeDragsReachTheTrackGate()
        {
            var (track, gate) = Recorder<ITrack>.Create();
            var (media, _) = Recorder<IMediaProvider>.Create();
            var (times, _) = Recorder<IMediaTimeCalculationService>.Create();
            var (playhead, _) = Recorder<IPlayheadViewModel>.Create();
            var manager = new KeyframeManager(track, media, times, null, playhead, null, null, null);
            gate.Calls.Clear();
            ObjectId clip = 7, keyframe = 12;

            manager.StartKeyframeDrag(clip, keyframe, AnimationType.Visual);
            manager.StartKeyframeDrag(clip, keyframe, AnimationType.Visual, draggingSelectionLine: true);
            manager.DurationDrag(clip, keyframe, AnimationType.Visual, 1500.0, isRightKeyframe: true);
            manager.DoubleKeyframeDrag(clip, keyframe, AnimationType.Audio, 250.7, 0.5, draggingSelectionLine: false);

            Assert.Equal(3, gate.Calls.Count);
            Assert.Equal(new object[] { clip, keyframe, AnimationType.Visual }, gate.ArgsOf(nameof(ITrack.StartKeyframeDrag)));
            Assert.Equal(new object[] { clip, keyframe, AnimationType.Visual, 1500.0, false }, gate.ArgsOf(nameof(ITrack.DurationDrag)));
            Assert.Equal(new object[] { clip, keyframe, AnimationType.Audio, 250L, 0.5 }, gate.ArgsOf(nameof(ITrack.DoubleKeyframeDrag)));
        }
    }
}
