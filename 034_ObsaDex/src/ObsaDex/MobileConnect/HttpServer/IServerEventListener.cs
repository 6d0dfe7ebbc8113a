namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// Told by the handshake controller when a phone has scanned the pairing code.
    /// </summary>
    public interface IServerEventListener
    {
        void UserScannedCode();
    }
}
