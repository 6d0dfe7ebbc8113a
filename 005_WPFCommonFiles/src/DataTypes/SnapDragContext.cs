using InteropDependencies.Timeline;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Describes a drag that is about to start, so the engine can gather the snap points that apply
    /// to it: what is dragged, which object and track, and the time the drag starts at.
    /// </summary>
    public class SnapDragContext
    {
        public SnapDragContextType DragContextType { get; set; }

        public ObjectId ObjectId { get; set; }

        public ObjectId TrackId { get; set; }

        /// <summary>
        /// Global time (timeline units) the dragged edge or object starts at.
        /// </summary>
        public long InitialTime { get; set; }
    }
}
