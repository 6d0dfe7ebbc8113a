using System;
using System.Security.Cryptography;
using System.Text;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

/// <summary>
/// PKCE with the S256 method (RFC 7636): a random 32-byte verifier, and as challenge the
/// base64url SHA-256 of it, both without padding.
/// </summary>
public class PkceGenerator : IPkceGenerator
{
    public string CurrentCodeVerifier { get; private set; }

    public string GetCodeVerifier()
    {
        CurrentCodeVerifier = Base64Url(RandomNumberGenerator.GetBytes(32));
        return CurrentCodeVerifier;
    }

    public string GetCodeChallenge(string codeVerifier)
    {
        return Base64Url(SHA256.HashData(Encoding.ASCII.GetBytes(codeVerifier)));
    }

    private static string Base64Url(byte[] bytes)
    {
        return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }
}
