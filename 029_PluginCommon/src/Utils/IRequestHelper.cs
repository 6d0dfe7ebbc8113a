using System;
using System.Net.Http;
using System.Threading.Tasks;
using Routines.Utils;

namespace PluginCommon.Utils
{
    /// <summary>
    /// Disposing the helper should release the HttpClient it returns.
    /// </summary>
    public interface IRequestHelper: IDisposable
    {

        /// <summary>
        /// Adds an authorization header with the "bearer" scheme using the access
        /// token provided.
        /// </summary>
        /// <param name="accessToken">The OAuth 2.0 access token to use.</param>
        void AuthenticateRequests(SecureCredential accessToken);

        /// <summary>
        /// Sends an HTTP GET request to a specified URI and returns the response as a string
        /// asynchronously.
        /// </summary>
        /// <param name="endpoint">A string that represents the URI of the request.</param>
        Task<string> SendGetRequestAsync(string endpoint);

        /// <summary>
        /// Returns the internal client used to make HTTP requests.
        /// </summary>
        HttpClient GetHttpClient();

        /// <summary>
        /// Sends an HTTP GET request to a specified URI and returns the response as a 
        /// HttpResponseMessage asynchronously.
        /// </summary>
        /// <param name="endpoint">A string that represents the URI of the request.</param>
        Task<HttpResponseMessage> SendGetRequestResponseMessageAsync(string endpoint);

        /// <summary>
        /// The endpoint and content are passed as-is, with the same auth header as GET requests.
        /// </summary>
        Task<string> SendPostRequestAsync(string endpoint, HttpContent content);

        /// <summary>
        /// Holds the last failed response, for callers to read when a send call returns nothing
        /// useful.
        /// </summary>
        HttpResponseMessage LastHttpResponseMessageError { get; }
    }
}
