namespace InteropDependencies.PathEdit
{
    /// <summary>
    /// A path point whose selection changed: the media it belongs to and its keyframe id.
    /// </summary>
    public class PathEditPointSelectionChanged
    {
        public ObjectId MediaId { get; set; }

        public ObjectId KeyframeId { get; set; }
    }
}
