using System.Net.Http;
using Identity.Product.Services.Interfaces;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// One HttpClient shared by every server call of the process.
    /// </summary>
    internal sealed class HttpClientFactory : IHttpClientFactory
    {
        private static readonly HttpClient _httpClient = new HttpClient();

        public HttpClient GetHttpClient() => _httpClient;
    }
}
