/*
 * Selects or deselects a marker through the timeline. A media id of zero or below uses the
 * SelectMarker overload without a media id, and any other id uses the overload that takes it;
 * selected and multiple pass through unchanged.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.Markers
{
    public class MarkerSelector : IMarkerSelector
    {
        private readonly ITimeline _timelineGate;

        public MarkerSelector(ITimeline timelineGate)
        {
            if (timelineGate == null)
            {
                throw new ArgumentNullException("timelineGate");
            }
            _timelineGate = timelineGate;
        }

        public void SelectMarker(ObjectId mediaId, ObjectId markerId, bool selected, bool multiple)
        {
            if(mediaId <= 0)
            {
                _timelineGate.SelectMarker(markerId, selected, multiple);
            }
            else
            {
                _timelineGate.SelectMarker(mediaId, markerId, selected, multiple);
            }
        }
    }
}
