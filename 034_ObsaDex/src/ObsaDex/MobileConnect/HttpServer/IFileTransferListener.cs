namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// Told by the file-transfer controller what happens to each upload, identified by its
    /// transfer id.
    /// </summary>
    public interface IFileTransferListener
    {
        /// <summary>
        /// Called before the file is created; the listener may change the folder, name or
        /// extension in the args.
        /// </summary>
        void TransferHasStarted(TransferStartedEventArgs eventArgs);

        void TransferWasFaulted(TransferFaultedEventArgs eventArgs);

        /// <summary>
        /// The part written so far, from 0 to 1.
        /// </summary>
        void SetProgress(string outputPath, float progress, string transferId);

        void FileWrittenTo(string path, string transferId);

        void Canceled(string path, string transferId);
    }
}
