/*
 * Declares a synchronous sign-in check and an asynchronous asset entitlement check.
 */
using System.Threading.Tasks;

namespace WPFCommonFiles.AssetService
{
    public interface IAssetServiceAccessValidator
    {
        bool CheckSignedIn();
        Task<bool> CheckHasAssetEntitlementAsync();
    }
}
