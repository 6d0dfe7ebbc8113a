/*
 * Manages a streaming preview hosted in a native window handle. The preview is set up with a host
 * HWND and size, resized, and destroyed, while read-only flags and the frame size describe the
 * current media. UpdatePreviewWindowSize signals size changes to the host.
 */
using System;
using InteropDependencies.AssetLibrary;

namespace WPFCommonFiles.Preview
{
    public interface IStreamingPreviewWindowManager
    {
        public bool IsPreviewing { get; }
        public bool AudioOnly { get; }
        public bool ImageOnly { get; }
        public double PreviewFrameWidth { get; }
        public double PreviewFrameHeight { get; }
        public void ShowStreamingPreviewWindow (Uri mediaUri, string previewTitle, AssetType assetType);
        /// <summary>
        /// Takes an IntPtr host handle and integer pixel sizes, while the frame size properties are
        /// doubles.
        /// </summary>
        public void InitServiceWithURI(IntPtr hwndHost, int width, int height);
        public IntPtr GetPreviewCanvas();
        public void ResizePreview (int width, int height);
        public void DestroyPreview();
        public void MinimizePreview ();
        public void CleanUp();
        public event EventHandler<EventArgs> UpdatePreviewWindowSize;
    }
}
