/*
 * Carries a caption's new start frame, end frame and full duration, alongside the keyframe id.
 */
namespace WPFCommonFiles
{
    public class CaptionTimeChangedUIEventArgs : CaptionUIEventArgs
    {
        public long Frame { get; set; }

        public long EndFrame { get; set; }

        public long FullDuration { get; set; } 
    }
}
