/*
 * Removes a marker through the timeline, using timeline-level removal for a media id of zero or
 * below and media-level removal otherwise.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.Markers
{
    public class MarkerRemover : IMarkerRemover
    {
        private readonly ITimeline _timelineGate;

        public MarkerRemover(ITimeline timelineGate)
        {
            // Rejects a null timeline at construction, so RemoveMarker needs no check.
            if (timelineGate == null)
            {
                throw new ArgumentNullException("timelineGate");
            }
            _timelineGate = timelineGate;
        }

        public void RemoveMarker(ObjectId mediaId, ObjectId markerId)
        {
            if(mediaId <= 0)
            {
                _timelineGate.RemoveMarkerFromTimeline(markerId);
            }
            else
            {
                _timelineGate.RemoveMarkerFromMedia(mediaId, markerId);
            }
        }
    }
}
