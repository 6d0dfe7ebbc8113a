using InteropDependencies.Media;

namespace InteropDependencies
{
    /// <summary>
    /// One piece of a stitched clip: what kind of media it holds, where it sits on the clip's
    /// parameter time, and which part of its source it plays.
    /// </summary>
    public class MediaSegment
    {
        public MediaTypes MediaType { get; set; }

        /// <summary>
        /// The segment's span in the clip's time (the stitched clip's parameter time).
        /// </summary>
        public Range<long> ParameterRange { get; set; }

        /// <summary>
        /// The same span as <see cref="ParameterRange"/>, under the name the duration editing uses.
        /// </summary>
        public Range<long> ParametricRange
        {
            get => ParameterRange;
            set => ParameterRange = value;
        }

        /// <summary>
        /// The part of the segment's source media that plays.
        /// </summary>
        public Range<long> SourceRange { get; set; }
    }
}
