using System;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

/// <summary>
/// The token server refused the grant (invalid_grant): the code or refresh token is expired,
/// revoked or already used, so the user must sign in again.
/// </summary>
[Serializable]
public class InvalidGrantException : Exception
{
    public InvalidGrantException()
    {
    }

    public InvalidGrantException(string message)
        : base(message)
    {
    }

    public InvalidGrantException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
