namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// Raised when an upload stops before its end; its partial file has been deleted.
    /// </summary>
    public class FileCanceledEventArgs : EventArgs
    {
        public FileCanceledEventArgs(string path, string transferId)
        {
            Path = path;
            TransferId = transferId;
        }

        public string Path { get; }

        public string TransferId { get; }
    }
}
