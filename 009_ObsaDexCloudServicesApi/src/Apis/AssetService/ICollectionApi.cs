namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
    /// <summary>
    /// The asset service's collection endpoints.
    /// </summary>
    public interface ICollectionApi
    {
    }
}
