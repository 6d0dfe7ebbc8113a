/*
 * Exception for an invalid OAuth scope, with the three usual constructors; it is marked
 * serializable.
 */
using System;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

[Serializable]
public class InvalidScopeException : Exception
{
    public InvalidScopeException()
    {
    }

    public InvalidScopeException(string message)
        : base(message)
    {
    }

    public InvalidScopeException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
