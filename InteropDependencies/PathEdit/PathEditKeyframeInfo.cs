namespace InteropDependencies.PathEdit
{
    /// <summary>
    /// One point of a media or cursor path: the media it belongs to, its keyframe id, its time and
    /// its position.
    /// </summary>
    public class PathEditKeyframeInfo
    {
        public ObjectId MediaId { get; set; }

        public ObjectId KeyframeId { get; set; }

        /// <summary>
        /// The time of the point in engine time units, relative to the start of the media.
        /// </summary>
        public long ParametricTime { get; set; }

        public double PointX { get; set; }

        public double PointY { get; set; }
    }
}
