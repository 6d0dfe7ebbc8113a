using System;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Which parts the selected multi-part recording has, read in one call so the flags describe
    /// the same recording.
    /// </summary>
    public class RevMediaArgs : EventArgs
    {
        public bool RevMediaHasScreen { get; set; }
        public bool RevMediaHasCamera { get; set; }
        public bool RevMediaHasBackground { get; set; }
        public bool HasMultiRevMedia { get; set; }
    }
}
