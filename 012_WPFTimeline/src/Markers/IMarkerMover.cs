/*
 * Marker drag contract: call StartMarkerDrag, then Drag on each move, then EndMarkerDrag.
 */
using WPFCommonFiles.DataTypes;

namespace WPFTimeline.Markers
{
    public interface IMarkerMover
    {
        void StartMarkerDrag();
        void Drag(ObjectId mediaId, ObjectId markerId, long time);
        void EndMarkerDrag();
    }
}
