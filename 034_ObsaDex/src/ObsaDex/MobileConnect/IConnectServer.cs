namespace ObsaDex.MobileConnect
{
    /// <summary>
    /// The server a phone connects to after scanning the pairing QR code, and sends its files to.
    /// </summary>
    public interface IConnectServer : IDisposable
    {
        event EventHandler<FileCompleteEventArgs>? FileComplete;
        event EventHandler<TransferProgressEventArgs>? Progress;
        event EventHandler<FileCanceledEventArgs>? FileCanceled;
        event EventHandler? CodeScanned;
        event EventHandler<ServerErrorEventArgs>? ServerError;
        event EventHandler<TransferStartedEventArgs>? TransferStarted;
        event EventHandler<TransferFaultedEventArgs>? TransferFaulted;

        /// <summary>
        /// The address and port a phone reaches the server on, e.g. "192.168.1.20:8443".
        /// </summary>
        string GetConnectionData();

        void Listen(int port);

        void Close();

        void SetFriendlyName(string friendlyName);

        void SetMaxImageDimension(int maxDimension);

        bool IsCertificateInstalled();
    }
}
