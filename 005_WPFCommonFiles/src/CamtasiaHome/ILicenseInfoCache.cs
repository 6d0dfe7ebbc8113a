/*
 * Exposes cached license information and an event raised when that cache is refreshed.
 */
using System;
using InteropDependencies.Registration;

namespace WPFCommonFiles.CamtasiaHome
{
    public interface ILicenseInfoCache
    {
        CamtasiaLicenseInfo LicenseInfo { get; }
        event EventHandler LicenseInfoCacheUpdated;
    }
}
