using WPFCommonFiles.DataTypes;
using InteropDependencies.Captions;

namespace WPFCommonFiles
{
    /// <summary>
    /// Event args for the event dispatched up to the MediaController indicating that we added a caption.
    /// </summary>
    public class CaptionAddedUIEventArgs : CaptionUIEventArgs
    {
        /// <summary>
        /// This is the captionable media parent for the caption.
        /// </summary>
        public ObjectId CaptionableMediaId { get; set; }
        
        /// <summary>
        /// The caption text, and the split position used when the caption is split.
        /// </summary>
        public RichText RichText { get; set; }
        public int SplitIndex { get; set; }

        /// <summary>
        /// Frame, EndFrame and FullDuration are all counted in frames.
        /// </summary>
        public long Frame { get; set; }

        public long EndFrame { get; set; }

        public long FullDuration { get; set; }

        public int Index { get; set; }

        public bool IsLocked { get; set; }
    }
}
