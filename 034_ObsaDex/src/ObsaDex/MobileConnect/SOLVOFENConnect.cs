/*
 * Offers a single entry point to the mobile connection. It owns or receives an IConnectServer,
 * starts and stops it on a fixed port, forwards settings and the certificate check to it, and
 * supplies a connection QR image. Every server event is re-raised as an identically named event,
 * with sender and arguments passed through unchanged, so subscribers see the server rather than
 * this wrapper as sender.
 */
using System.Drawing;
using ObsaDex.MobileConnect.HttpServer;

namespace ObsaDex.MobileConnect
{
    public class SOLVOFENConnect : IDisposable
    {
        private readonly IQRCodeProvider _qrCodeProvider;
        private readonly IConnectServer _connectServer;
        /// <summary>
        /// Fixed at construction; StartServer always listens on this port.
        /// </summary>
        private readonly int _portToListenOn;

        public event EventHandler<FileCompleteEventArgs>? FileComplete;
        public event EventHandler<TransferProgressEventArgs>? Progress;
        public event EventHandler<FileCanceledEventArgs>? FileCanceled;
        public event EventHandler? CodeScanned;
        public event EventHandler<ServerErrorEventArgs>? ServerError;
        public event EventHandler<TransferStartedEventArgs>? TransferStarted;
        public event EventHandler<TransferFaultedEventArgs>? TransferFaulted;

        public SOLVOFENConnect(string applicationId, int portToListenOn, string friendlyName, string certificatePublicKey, int maxImageDimension = 0)
        {
            _portToListenOn = portToListenOn;
            // maxImageDimension defaults to 0 when omitted; the QR provider receives this same
            // server instance.
            _connectServer = new HttpConnectServer(applicationId, friendlyName, certificatePublicKey, maxImageDimension);
            _qrCodeProvider = new ConnectionQRCodeProvider(_connectServer);
            RegisterEvents();
        }

        public SOLVOFENConnect(IConnectServer connectServer, int port, IQRCodeProvider? qrCodeProvider = null)
        {
            _portToListenOn = port;
            // A null provider is accepted here, but GetQrCodeForConnection then has nothing to
            // call and throws NullReferenceException.
            _qrCodeProvider = qrCodeProvider!;
            _connectServer = connectServer;
            RegisterEvents();
        }

        /// <summary>
        /// Both constructors subscribe all seven server events once; nothing here unsubscribes
        /// them.
        /// </summary>
        private void RegisterEvents()
        {
            _connectServer.FileComplete += ConnectServerOnFileComplete;
            _connectServer.Progress += ConnectServerOnProgress;
            _connectServer.FileCanceled += ConnectServerOnFileCanceled;
            _connectServer.CodeScanned += ConnectedServerOnCodeScanned;
            _connectServer.ServerError += ConnectServerOnServerError;
            _connectServer.TransferStarted += ConnectedServerOnTransferStarted;
            _connectServer.TransferFaulted += ConnectServerOnTransferFaulted;
        }

        public Image GetQrCodeForConnection(Color qrColor)
        {
            return _qrCodeProvider.GetQRImage(qrColor);
        }

        public void StartServer()
        {
            // Delegates to Listen; with HttpConnectServer, startup failures of the handled kinds
            // arrive through ServerError instead of an exception.
            _connectServer.Listen(_portToListenOn);
        }

        public void StopServer()
        {
            // Close clears the web application and Listen builds a new one, so StartServer can be
            // called again after this.
            _connectServer.Close();
        }

        public void SetFriendlyName(string expectedFriendlyName)
        {
            _connectServer.SetFriendlyName(expectedFriendlyName);
        }

        public void SetMaxImageDimension(int maxDimension)
        {
            _connectServer.SetMaxImageDimension(maxDimension);
        }

        public bool IsCertificateInstalled()
        {
            return _connectServer.IsCertificateInstalled();
        }

        /// <summary>
        /// The forwarding handlers are protected virtual so a subclass can intercept or change how
        /// each event is re-raised.
        /// </summary>
        protected virtual void ConnectServerOnFileComplete(object? sender, FileCompleteEventArgs e)
        {
            FileComplete?.Invoke(sender, e);
        }

        protected virtual void ConnectServerOnProgress(object? sender, TransferProgressEventArgs e)
        {
            Progress?.Invoke(sender, e);
        }

        protected virtual void ConnectServerOnFileCanceled(object? sender, FileCanceledEventArgs e)
        {
            FileCanceled?.Invoke(sender, e);
        }

        protected virtual void ConnectedServerOnCodeScanned(object? sender, EventArgs e)
        {
            CodeScanned?.Invoke(sender, e);
        }

        protected virtual void ConnectServerOnServerError(object? sender, ServerErrorEventArgs e)
        {
            ServerError?.Invoke(sender, e);
        }

        protected virtual void ConnectedServerOnTransferStarted(object? sender, TransferStartedEventArgs e)
        {
            TransferStarted?.Invoke(sender, e);
        }

        protected virtual void ConnectServerOnTransferFaulted(object? sender, TransferFaultedEventArgs e)
        {
            TransferFaulted?.Invoke(sender, e);
        }

        #region Dispose pattern

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called on <see cref="Dispose()"/> to free all resources and set the object
        /// to an disposed state.
        /// </summary>
        /// <param name="disposing">indicates of the method call comes from Dispose (should be true)</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls dispose the server again; HttpConnectServer ignores every call after
            // the first through its own flag.
            if (disposing)
            {
                _connectServer?.Dispose();
            }
        }

        #endregion
    }
}
