/*
 * Selects or deselects one marker of a media; the multiple flag is passed along with it.
 */
using WPFCommonFiles.DataTypes;

namespace WPFTimeline.Markers
{
    public interface IMarkerSelector
    {
        void SelectMarker(ObjectId mediaId, ObjectId markerId, bool selected, bool multiple);
    }
}
