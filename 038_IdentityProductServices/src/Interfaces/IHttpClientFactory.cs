using System.Net.Http;

namespace Identity.Product.Services.Interfaces
{
    /// <summary>
    /// Supplies the HttpClient that the server access code sends its requests through.
    /// </summary>
    public interface IHttpClientFactory
    {
        HttpClient GetHttpClient();
    }
}
