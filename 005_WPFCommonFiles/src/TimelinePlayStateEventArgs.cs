using System;

namespace WPFCommonFiles
{
    /// <summary>
    /// wraps a boolean for conveying play state in an event. 
    /// true is EditorState.Playing
    /// false is EditorState.Stopped (or something like that)
    /// 
    /// for use in TimelinePositionControl.EditorPlayingStateChanged event
    /// </summary>
    public class TimelinePlayStateEventArgs : EventArgs
    {
        /// <summary>
        /// CamtasiaViewer is playing, or not
        /// </summary>
        public bool IsPlaying { get; set; }
    }
}
