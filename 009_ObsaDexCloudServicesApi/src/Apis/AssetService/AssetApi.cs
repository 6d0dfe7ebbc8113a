using System.Net.Http;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
    /// <summary>
    /// The asset service's asset endpoints, signed with the token provider it was made with.
    /// </summary>
    public class AssetApi : IAssetApi
    {
        private readonly IOauth2AccessTokenProvider _accessTokenProvider;
        private readonly ApiConfig _config;
        private readonly HttpClient _httpClient;

        public AssetApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
        {
            _accessTokenProvider = accessTokenProvider;
            _config = config;
            _httpClient = httpClient;
        }
    }
}
