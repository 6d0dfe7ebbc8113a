using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.ProductionInterop
{
    /// <summary>
    /// Interface for a producer that can take a project, or an item of content and create a video file from it.
    /// </summary>
    public interface ITranscodingService
    {
        /// <summary>
        /// Starts and stops playback of the produced output.
        /// </summary>
        void Play();

        void StopPlayback();

        /// <summary>
        /// Progress and error reports arrive through these events.
        /// </summary>
        event EventHandler<TranscodingServiceProgressEventArgs> OnTranscodingServiceProgress;

        event EventHandler<TranscodingServiceErrorEventArgs> OnTranscodingServiceError;
    }
}
