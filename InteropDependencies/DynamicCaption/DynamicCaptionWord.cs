namespace InteropDependencies.DynamicCaption
{
    /// <summary>
    /// One word of a media's transcript as the engine stores it: a keyframe on the media's transcript
    /// parameter.
    /// </summary>
    public class DynamicCaptionWord
    {
        /// <summary>
        /// Handle of the word's keyframe.
        /// </summary>
        public ObjectId Id { get; set; }

        /// <summary>
        /// Time of the word on the transcript parameter, in timeline units.
        /// </summary>
        public long ParameterTime { get; set; }

        /// <summary>
        /// Time of the word's keyframe relative to the media, in timeline units.
        /// </summary>
        public long ParametricTime { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// True when the word stands for a pause rather than spoken text.
        /// </summary>
        public bool IsGapToken { get; set; }
    }
}
