namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// Raised when an upload is fully written and its file closed.
    /// </summary>
    public class FileCompleteEventArgs : EventArgs
    {
        public FileCompleteEventArgs(string path, string transferId)
        {
            Path = path;
            TransferId = transferId;
        }

        public string Path { get; }

        public string TransferId { get; }
    }
}
