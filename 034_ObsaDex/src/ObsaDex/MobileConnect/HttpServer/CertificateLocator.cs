using System.Security.Cryptography.X509Certificates;

namespace ObsaDex.MobileConnect.HttpServer
{
    /// <summary>
    /// Looks in the local machine's personal certificate store, where HTTP.sys takes the
    /// certificates bound to its ports from.
    /// </summary>
    public class CertificateLocator : ICertificateLocator
    {
        /// <summary>
        /// The key is compared as the certificate gives it in hex, in any case.
        /// </summary>
        public bool IsFuseCertificateInstalled(string certificatePublicKey)
        {
            if (string.IsNullOrEmpty(certificatePublicKey))
            {
                return false;
            }

            using var store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            return store.Certificates.Any(certificate =>
                string.Equals(certificate.GetPublicKeyString(), certificatePublicKey, StringComparison.OrdinalIgnoreCase));
        }
    }
}
