/*
 * Checks and starts a reverse transcode by source path; cancelling takes the destination path
 * instead.
 */
namespace WPFCamtasia.ReverseVideos
{
    public interface IReverseVideo
    {
        bool CanSourceBeReversed(string sourceFilePath);
        void StartReverseVideoTranscode(string sourceFilePath);
        void CancelReverseVideoTranscode(string destFilePath);
    }
}
