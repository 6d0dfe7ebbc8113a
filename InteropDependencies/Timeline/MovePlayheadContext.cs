namespace InteropDependencies.Timeline
{
    /// <summary>
    /// What the playhead should jump to: the kind of item, the media and keyframe it belongs to, and
    /// the keyframe's time on its parameter.
    /// </summary>
    public class MovePlayheadContext
    {
        public MovePlayheadContextType ContextType { get; set; }

        public ObjectId KeyframeId { get; set; }

        public ObjectId MediaId { get; set; }

        public long ParameterTime { get; set; }

        /// <summary>
        /// The same time as <see cref="ParameterTime"/>, under the name the timeline's double-click sets.
        /// </summary>
        public long ParametricTime { get => ParameterTime; set => ParameterTime = value; }
    }
}
