/*
 * Creates a fresh random 256-bit AES key, returned as 32 bytes.
 */
using System.Security.Cryptography;

namespace Zoom.Cryptography;

public class SessionKeyCreator : ISessionKeyCreator
{
    public byte[] CreateSessionKey()
    {
        using Aes aes = Aes.Create();
        aes.KeySize = 256;
        aes.GenerateKey();
        return aes.Key;
    }
}
