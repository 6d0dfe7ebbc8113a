using System;

namespace InteropDependencies.ReverseVideo
{
    /// <summary>
    /// Gate through which the engine writes a reversed copy of a video file.
    /// </summary>
    public interface IReverseVideoGate
    {
        event EventHandler<ReverseVideoFailedEventArgs> ReverseVideoFailed;

        bool CanCreateReverseVideo(string sourceFilePath);

        /// <summary>
        /// Starts writing the reversed copy in the background, transcoding with the given settings.
        /// </summary>
        void StartCreatingReverseVideo(string sourceFilePath, string destinationFilePath, string transcodingConfig);

        void CancelReverseVideo(string destinationFilePath);
    }
}
