/*
 * Passes the start, delta and end of a playhead ripple drag straight to the ITimeline given at
 * construction, with no state or checks of its own.
 */
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using System;

namespace WPFTimeline.Playhead
{
    public class PlayheadRippleDragHandler : IPlayheadRippleDragHandler
    {
        readonly ITimeline _timeline;

        public PlayheadRippleDragHandler(ITimeline timeline)
        {
            // A null timeline throws here, so the three forwarding methods never meet a null.
            _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
        }

        public void PlayheadRippleDragDelta()
        {
            _timeline.PlayheadRippleDragDelta();
        }

        public void PlayheadRippleDragEnd()
        {
            _timeline.PlayheadRippleDragEnd();
        }

        public void PlayheadRippleDragStart()
        {
            _timeline.PlayheadRippleDragStart();
        }
    }
}
