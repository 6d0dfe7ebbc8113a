/*
 * Returns license info, its feature list and its plan. RefreshLicenseInfoCache is a separate call
 * that refreshes the cache.
 */
using System.Collections.Generic;
using InteropDependencies.Registration;

namespace WPFCommonFiles.License
{
    public interface ILicenseInfoRetriever
    {
        CamtasiaLicenseInfo GetLicenseInfo();
        IEnumerable<LicenseFeature> GetLicenseFeatures();
        LicensePlan GetLicensePlan();
        void RefreshLicenseInfoCache();
    }
}
