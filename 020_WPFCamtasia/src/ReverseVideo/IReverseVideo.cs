/*
 * Contract for checking, starting and cancelling transcodes that make reversed copies of videos.
 */
namespace WPFCamtasia.ReverseVideo
{
    public interface IReverseVideo
    {
        bool CanSourceBeReversed(string sourceFilePath);
        void StartReverseVideoTranscode(string sourceFilePath);
        void CancelReverseVideoTranscode(string destFilePath);
    }
}
