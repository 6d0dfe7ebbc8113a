/*
 * Removes one marker, identified by its media id and its marker id.
 */
using WPFCommonFiles.DataTypes;

namespace WPFTimeline.Markers
{
    public interface IMarkerRemover
    {
        void RemoveMarker(ObjectId mediaId, ObjectId markerId);
    }
}
