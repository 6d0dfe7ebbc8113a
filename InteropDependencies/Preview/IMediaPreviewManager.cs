using System;
using InteropDependencies.Playhead;

namespace InteropDependencies.Preview
{
    /// <summary>
    /// Gate to the engine's player for previewing a single media file, such as a streamed asset,
    /// in a window of its own.
    /// </summary>
    public interface IMediaPreviewManager
    {
        event EventHandler<PlayStateChangedEventArgs> PlayStateChanged;

        event EventHandler<PlayTimeChangedEventArgs> PlayTimeChanged;

        /// <summary>
        /// Creates the preview in the given host window and loads the media at the address.
        /// </summary>
        void InitPreviewWithUri(IntPtr hwndHost, int width, int height, string mediaUri);

        void ResizePreviewWnd(int width, int height);

        IntPtr GetPreviewCanvas();

        void DestroyPreviewWnd();

        double Width();

        double Height();

        double FrameRate();

        /// <summary>
        /// The media length, in frames.
        /// </summary>
        long Duration();

        bool IsPlaying();

        void Play();

        void Pause();

        void Seek(long frame);
    }
}
