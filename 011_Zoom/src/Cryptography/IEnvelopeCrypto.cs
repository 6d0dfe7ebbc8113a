/*
 * Declares envelope encryption: a session key is encrypted with a public key given as base64url
 * modulus and exponent strings, and payloads are encrypted and decrypted with that session key.
 */
namespace Zoom.Cryptography {
    /// <summary>
    /// Encrypt and decrypt messaging.
    /// </summary>
    public interface IEnvelopeCrypto {
        string EncryptSessionKey(byte[] sessionKey, string modulusBase64Url, string exponentBase64Url);
        string EncryptPayload(string payload, byte[] sessionKey);
        string DecryptPayload(string encryptedPayload, byte[] sessionKey);
    }
}
