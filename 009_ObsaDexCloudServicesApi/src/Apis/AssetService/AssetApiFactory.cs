/*
 * Builds asset and collection API clients that share the config and HttpClient captured at
 * construction, each paired with the token provider passed to that call.
 */
using System.Net.Http;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
    public class AssetApiFactory : IAssetApiFactory
    {
        private readonly ApiConfig _config;
        private readonly HttpClient _httpClient;

        public AssetApiFactory(ApiConfig config, HttpClient httpClient)
        {
            _config = config;
            _httpClient = httpClient;
        }

        /// <summary>
        /// Returns a new client on every call, and the factory caches no instance.
        /// </summary>
        public IAssetApi CreateAssetApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new AssetApi(accessTokenProvider, _config, _httpClient);
        }

        public ICollectionApi CreateCollectionApi(IOauth2AccessTokenProvider accessTokenProvider)
        {
            return new CollectionApi(accessTokenProvider, _config, _httpClient);
        }
    }
}
