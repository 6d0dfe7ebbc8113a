namespace ObsaDex.CloudServices.Api.Apis.AssetService
{
    /// <summary>
    /// The asset service's asset endpoints.
    /// </summary>
    public interface IAssetApi
    {
    }
}
