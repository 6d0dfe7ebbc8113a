using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
    /// <summary>
    /// Creates the asset service APIs, each signing its requests with the given token provider.
    /// </summary>
    public interface IAssetApiFactory
    {
        IAssetApi CreateAssetApi(IOauth2AccessTokenProvider accessTokenProvider);

        ICollectionApi CreateCollectionApi(IOauth2AccessTokenProvider accessTokenProvider);
    }
}
