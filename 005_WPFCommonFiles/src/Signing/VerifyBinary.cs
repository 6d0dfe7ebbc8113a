using System.Security.Cryptography.X509Certificates;

namespace WPFCommonFiles.Signing
{
    public class VerifyBinary : IVerifyBinary
    {
        /// <summary>
        /// Reads a certificate from the given file and returns null on a CryptographicException.
        /// Other exceptions, such as a missing file, are passed on.
        /// </summary>
        public X509Certificate2 GetVerifiedSigner(string path)
        {
            try
            {
                return X509CertificateLoader.LoadCertificateFromFile(path);
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                return null;
            }
        }
    }
}
