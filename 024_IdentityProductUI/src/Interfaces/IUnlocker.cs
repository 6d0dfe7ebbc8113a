using System.Threading.Tasks;
using Routines.Utils;

namespace Identity.Product.UI.Interfaces
{
    /// <summary>
    /// Unlocks the product through the product's own licence engine; every result comes from that
    /// engine.
    /// </summary>
    public interface IUnlocker
    {
        bool UnlockThreadSafe(string key, UnlockContext unlockContext);

        bool Activate(string obsadexId, SecureCredential accessToken);

        void ActivateOffline(string key);

        Task<bool> RefreshLicenseAsync();

        Task<bool> VerifyConnectionAsync();

        LicenseErrorCode LicenseError();

        LicenseErrorCode StartupRefreshResultError();
    }
}
