using System.Security.Cryptography;
using System.Text;

namespace Routines.Utils
{
    public static class HashComputer
    {
        /// <summary>
        /// Computes the hash of given string (UTF8 encodes) by SHA256 algorithm. Use in case when hashing time is critical.
        /// </summary>
        public static byte[] ComputeHashSha256(string data)
        {
            // Hashes the UTF-8 bytes and returns 32 bytes. No salt is added, so equal strings give
            // equal hashes.
            return SHA256.HashData(Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// Computes the hash of given string (UTF8 encodes) by SHA512 algorithm. Use in case when hashing must be safe.
        /// </summary>
        public static byte[] ComputeHashSha512(string data)
        {
            // Same as above, but returns 64 bytes.
            return SHA512.HashData(Encoding.UTF8.GetBytes(data));
        }

    }
}
