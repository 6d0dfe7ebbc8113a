using WPFCommonFiles.Interfaces;

namespace WPFTimeline.TimelineUI.Audiate
{
    /// <summary>
    /// ViewModel for individual Audiate boundaries.
    /// </summary>
    public class AudiateBoundaryViewModel
    {
        /// <summary>
        /// Represents a conversion between frames and pixels.
        /// </summary>
        public IPixelsPerFrameProvider? PixelsPerFrameProvider { get; set; }

        /// <summary>
        /// The starting frame.
        /// </summary>
        public long StartFrame { get; set; }
        /// <summary>
        /// The ending frame.
        /// </summary>
        public long EndFrame { get; set; }

        /// <summary>
        /// Constructor for the <see cref="AudiateBoundaryViewModel"/>
        /// </summary>
        public AudiateBoundaryViewModel() { }
    }
}
