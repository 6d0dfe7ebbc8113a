namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// Raised when the file of an upload could not be created.
    /// </summary>
    public class TransferFaultedEventArgs : EventArgs
    {
        public TransferFaultedEventArgs(Exception exception, string transferId, string filePath)
        {
            Exception = exception;
            TransferId = transferId;
            FilePath = filePath;
        }

        public Exception Exception { get; }

        public string TransferId { get; }

        public string FilePath { get; }
    }
}
