/*
 * Returns the verified signing certificate for a file path; the result is nullable.
 */
using System.Security.Cryptography.X509Certificates;

namespace WPFCommonFiles.Signing;
public interface IVerifyBinary
{
    X509Certificate2? GetVerifiedSigner(string path);
}
