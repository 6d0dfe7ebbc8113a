/*
 * Exposes cached license info and a method to refresh that cache.
 */
using InteropDependencies.Registration;

namespace WPFCommonFiles.License
{
    public interface ILicenseInfoCache
    {
        CamtasiaLicenseInfo LicenseInfo { get; }
        void RefreshLicenseInfoCache();
    }
}
