namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// Raised before an upload is written; a handler may change the folder, name or extension, and
    /// the file is then created from the values it leaves here.
    /// </summary>
    public class TransferStartedEventArgs : EventArgs
    {
        public TransferStartedEventArgs(string transferId, string fileDirectoryPath, string fileName, string fileExtension)
        {
            TransferId = transferId;
            FileDirectoryPath = fileDirectoryPath;
            FileName = fileName;
            FileExtension = fileExtension;
        }

        public string TransferId { get; }

        public string FileDirectoryPath { get; set; }

        /// <summary>
        /// The name without its extension, e.g. "photo".
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// The extension with its dot, e.g. ".jpg".
        /// </summary>
        public string FileExtension { get; set; }
    }
}
