/*
 * Forwards marker drags to the timeline, bracketed by StartMarkerDrag and EndMarkerDrag. A media
 * id of zero or below moves the marker on the timeline itself, and any other id moves it on that
 * media.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.Markers
{
    public class MarkerMover : IMarkerMover
    {
        private readonly ITimeline _timelineGate;

        public MarkerMover(ITimeline timelineGate)
        {
            if (timelineGate == null)
            {
                throw new ArgumentNullException("timelineGate");
            }
            _timelineGate = timelineGate;
        }

        public void StartMarkerDrag()
        {
            _timelineGate.StartMarkerDrag();
        }

        public void EndMarkerDrag()
        {
            _timelineGate.EndMarkerDrag();
        }

        public void Drag(ObjectId mediaId, ObjectId markerId, long time)
        {
            if(mediaId <= 0)
            {
                _timelineGate.MarkerDragOnTimeline(markerId, time);
            }
            else
            {
                _timelineGate.MarkerDragOnMedia(mediaId, markerId, time);
            }
        }
    }
}
