namespace WPFCommonFiles
{
    /// <summary>
    /// Event args for the event dispatched up to the timeline indicating that we changed a caption locked/unlocked.
    /// </summary>
    public class CaptionLockedChangedUIEventArgs : CaptionUIEventArgs
    {
        /// <summary>
        /// True when the caption is now locked.
        /// </summary>
        public bool IsLocked { get; set; }
    }
}
