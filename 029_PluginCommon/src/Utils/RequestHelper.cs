/*
 * Wraps one HttpClient for web calls. AuthenticateRequests must run first to put a bearer token on
 * every later request. The string-returning send methods give the response body on success and
 * null otherwise, and they keep the failed response.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Routines.Utils;

namespace PluginCommon.Utils
{
    /// <summary>
    /// Sends requests through one HttpClient, with the bearer token set by AuthenticateRequests.
    /// </summary>
    public sealed class RequestHelper : IRequestHelper
    {
        private readonly HttpClient _httpClient = new HttpClient();

        /// <summary>
        /// Set only by failed reads; a later successful call leaves the previous failure in place.
        /// </summary>
        public HttpResponseMessage LastHttpResponseMessageError { get; private set; }

        public void AuthenticateRequests(SecureCredential accessToken)
        {
            // The decrypted characters are cleared once the header string is built; the header
            // keeps its own string.
            char[] token = accessToken.GetDecryptedCredential();
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", new string(token));
            SecureCredential.ClearDecryptedCredential(token);
        }

        public async Task<string> SendGetRequestAsync(string endpoint)
        {
            return await ReadAsync(await _httpClient.GetAsync(endpoint));
        }

        /// <summary>
        /// Returns the same client instance, so its headers are shared and it stops working after
        /// Dispose.
        /// </summary>
        public HttpClient GetHttpClient()
        {
            return _httpClient;
        }

        public Task<HttpResponseMessage> SendGetRequestResponseMessageAsync(string endpoint)
        {
            // Returns the raw response, so a failure here does not set
            // LastHttpResponseMessageError.
            return _httpClient.GetAsync(endpoint);
        }

        public async Task<string> SendPostRequestAsync(string endpoint, HttpContent content)
        {
            return await ReadAsync(await _httpClient.PostAsync(endpoint, content));
        }

        private async Task<string> ReadAsync(HttpResponseMessage response)
        {
            if (response.IsSuccessStatusCode)
                return await response.Content.ReadAsStringAsync();
            LastHttpResponseMessageError = response;
            return null;
        }

        public void Dispose()
        {
            _httpClient.Dispose();
        }
    }
}
