using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Routines.Utils;

// Credential class that keeps a string encrypted for the current user
[Serializable]
public sealed class SecureCredential : IDisposable, IXmlSerializable
{
    private byte[] _encryptedCredential;

    public static bool IsNullOrEmpty(SecureCredential credential)
    {
        // A null instance, a null field and a zero-length array all count as empty.
        return credential == null || credential._encryptedCredential == null || credential._encryptedCredential.Length == 0;
    }
    
    public SecureCredential()
    {
        
    }

    public SecureCredential(char[] credential)
    {
        SetCredential(credential);
    }

    /// <summary>
    /// Clears the given decrypted credential variable. It's a part of decryption algorithm.
    /// </summary>
    public static void ClearDecryptedCredential(char[] credential)
    {
        if (credential != null)
        {
            Array.Clear(credential, 0, credential.Length);
        }
    }

    /// <summary>
    /// Decrypts the credential, then returns it. Warning. Returned value will not cleared automatically! Use <see cref="ClearDecryptedCredential"/> for that!
    /// </summary>
    public char[] GetDecryptedCredential()
    {
        if (_encryptedCredential == null)
        {
            // Nothing stored, for example after Dispose, clearing, or empty input.
            return null;
        }

        // Decrypt the credential using Windows DPAPI
        byte[] passwdBytes = ProtectedData.Unprotect(
            _encryptedCredential,
            null, // Optional entropy
            DataProtectionScope.CurrentUser // Tied to the current Windows user
        );

        // Convert the bytes back to a string
        char[] passwd = Encoding.UTF8.GetChars(passwdBytes);
        // Wipes the intermediate UTF-8 bytes. The returned chars stay readable until the caller
        // clears them.
        Array.Clear(passwdBytes, 0, passwdBytes.Length);
        return passwd;
    }
    
    /// <summary>
    /// Takes the caller's array and zeroes it after encrypting, so callers cannot reuse it. Only
    /// the same Windows user can decrypt; for anyone else, Unprotect throws.
    /// </summary>
    private void SetCredential(char[] credential)
    {
        // Wipes the old ciphertext first, so null or empty input leaves the credential empty
        // rather than keeping the previous value.
        ClearCredential();
        if (credential == null || credential.Length == 0)
        {
            return;
        }

        // Convert the char array to bytes
        byte[] passwdBytes = Encoding.UTF8.GetBytes(credential);
        
        // Encrypt the password using Windows DPAPI
        _encryptedCredential = ProtectedData.Protect(
            passwdBytes,
            null, // Optional entropy
            DataProtectionScope.CurrentUser // Tied to the current Windows user
        );

        // Clear the original char array and byte array for security
        Array.Clear(credential, 0, credential.Length);
        Array.Clear(passwdBytes, 0, passwdBytes.Length);
    }
    
    /// <summary>
    /// Clears the object credential to null. If a string object was not null, fills its contents with nulls.
    /// </summary>
    private void ClearCredential()
    {
        if (_encryptedCredential != null)
        {
            Array.Clear(_encryptedCredential, 0, _encryptedCredential.Length);
            _encryptedCredential = null; // Optionally reset to null
        }
    }

    // Implementation of IDisposable
    public void Dispose()
    {
        // Clear the sensitive data
        if (_encryptedCredential != null)
        {
            Array.Clear(_encryptedCredential, 0, _encryptedCredential.Length);
            _encryptedCredential = null;
        }
        GC.SuppressFinalize(this); // Prevent finalization if no longer needed
    }

    // Finalizer to ensure cleanup if Dispose isn't called
    ~SecureCredential()
    {
        // Only managed bytes are wiped. Dispose can run twice because the field is nulled.
        Dispose();
    }

    /// <summary>
    /// Schema is not used. Returns <see langword="null"/>.
    /// </summary>
    public XmlSchema GetSchema()
    {
        return null; // No schema needed
    }

    /// <summary>
    /// Reads XML from string. If _encryptedCredential is not null, the credential still encrypted, and applying content to it.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
        // An empty element such as <x/> has no end tag, so ReadEndElement must not run.
        if (reader.IsEmptyElement)
        {
            reader.ReadStartElement(); // Read the current element
            return;
        }
        // Directly read the content of the namespace like a value
        reader.ReadStartElement();
        string receivedDataStr = reader.ReadContentAsString();
        if (!string.IsNullOrEmpty(receivedDataStr))
        {
            // receivedDataStr is base64 if it is encrypted
            try
            {
                // Base64 text is taken as existing ciphertext only if it decrypts for the current user.
                byte[] decoded = Convert.FromBase64String(receivedDataStr);
                byte[] check = ProtectedData.Unprotect(decoded, null, DataProtectionScope.CurrentUser);
                Array.Clear(check, 0, check.Length);
                _encryptedCredential = decoded;
            }
            catch (Exception e) when (e is FormatException || e is CryptographicException)
            {
                // Text that is not decryptable base64 is treated as plaintext and encrypted now.
                SetCredential(receivedDataStr.ToCharArray());
            }
        }
        reader.ReadEndElement();
    }

    public void WriteXml(XmlWriter writer)
    {
        // A null credential writes an empty element, which ReadXml reads back as empty.
        if (_encryptedCredential != null)
        {
            writer.WriteString(Convert.ToBase64String(_encryptedCredential));
        }
    }
}
