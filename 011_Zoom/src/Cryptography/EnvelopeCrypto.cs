using System;
using System.Buffers.Text;
using System.Security.Cryptography;
using System.Text;

namespace Zoom.Cryptography
{
    /// <summary>
    /// The envelope of the token exchange: the session key is sealed with the server's RSA public
    /// key (OAEP, SHA-256), and each payload with the session key (AES-GCM). Payloads travel as
    /// base64url of the nonce, the cipher text and the tag, in that order.
    /// </summary>
    public class EnvelopeCrypto : IEnvelopeCrypto
    {
        private const int NonceSize = 12;
        private const int TagSize = 16;

        public string EncryptSessionKey(byte[] sessionKey, string modulusBase64Url, string exponentBase64Url)
        {
            using (RSA rsa = RSA.Create(new RSAParameters
                   {
                       Modulus = Base64Url.DecodeFromChars(modulusBase64Url),
                       Exponent = Base64Url.DecodeFromChars(exponentBase64Url)
                   }))
            {
                return Base64Url.EncodeToString(rsa.Encrypt(sessionKey, RSAEncryptionPadding.OaepSHA256));
            }
        }

        public string EncryptPayload(string payload, byte[] sessionKey)
        {
            byte[] plain = Encoding.UTF8.GetBytes(payload);
            byte[] sealedPayload = new byte[NonceSize + plain.Length + TagSize];
            Span<byte> nonce = sealedPayload.AsSpan(0, NonceSize);
            RandomNumberGenerator.Fill(nonce);
            using (var aes = new AesGcm(sessionKey, TagSize))
            {
                aes.Encrypt(nonce, plain, sealedPayload.AsSpan(NonceSize, plain.Length), sealedPayload.AsSpan(NonceSize + plain.Length));
            }

            return Base64Url.EncodeToString(sealedPayload);
        }

        /// <summary>
        /// Throws a CryptographicException when the payload was not sealed with this session key.
        /// </summary>
        public string DecryptPayload(string encryptedPayload, byte[] sessionKey)
        {
            byte[] sealedPayload = Base64Url.DecodeFromChars(encryptedPayload);
            byte[] plain = new byte[sealedPayload.Length - NonceSize - TagSize];
            using (var aes = new AesGcm(sessionKey, TagSize))
            {
                aes.Decrypt(sealedPayload.AsSpan(0, NonceSize), sealedPayload.AsSpan(NonceSize, plain.Length), sealedPayload.AsSpan(NonceSize + plain.Length), plain);
            }

            return Encoding.UTF8.GetString(plain);
        }
    }
}
