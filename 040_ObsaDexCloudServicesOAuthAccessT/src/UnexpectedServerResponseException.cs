/*
 * Exception raised for server responses the caller did not expect.
 */
using System;
using System.Net;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

[Serializable]
public class UnexpectedServerResponseException : Exception
{
    public UnexpectedServerResponseException()
    {
    }

    public UnexpectedServerResponseException(string message)
        : base(message)
    {
    }

    public UnexpectedServerResponseException(string message, Exception inner)
        : base(message, inner)
    {
    }

    /// <summary>
    /// No constructor sets this, so it stays 0 unless the code that throws assigns it.
    /// </summary>
    public HttpStatusCode StatusCode { get; set; }
}
