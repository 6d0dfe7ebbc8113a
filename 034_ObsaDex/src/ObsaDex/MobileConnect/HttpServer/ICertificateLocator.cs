namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// Looks for the certificate that the server's HTTPS port is bound to.
    /// </summary>
    public interface ICertificateLocator
    {
        bool IsFuseCertificateInstalled(string certificatePublicKey);
    }
}
