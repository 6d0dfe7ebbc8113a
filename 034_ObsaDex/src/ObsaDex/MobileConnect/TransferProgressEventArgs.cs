namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// Raised as an upload is written.
    /// </summary>
    public class TransferProgressEventArgs : EventArgs
    {
        public TransferProgressEventArgs(string outputPath, float progress, string transferId)
        {
            OutputPath = outputPath;
            Progress = progress;
            TransferId = transferId;
        }

        public string OutputPath { get; }

        /// <summary>
        /// The part written so far, from 0 to 1.
        /// </summary>
        public float Progress { get; }

        public string TransferId { get; }
    }
}
