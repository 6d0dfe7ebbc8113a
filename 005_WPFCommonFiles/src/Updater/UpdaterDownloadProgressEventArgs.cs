/*
 * Carries a download progress value as a settable integer.
 */
namespace WPFCommonFiles.Updater
{
    public class UpdaterDownloadProgressEventArgs : EventArgs
    {
        public int Progress { get; set; }
    }
}
