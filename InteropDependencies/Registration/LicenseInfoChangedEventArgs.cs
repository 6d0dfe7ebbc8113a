/*
 * Event data carrying the licence info object by reference, so handlers share the same instance
 * with the raiser.
 */
using System;

namespace InteropDependencies.Registration
{
    public class LicenseInfoChangedEventArgs : EventArgs
    {
        public LicenseInfoChangedEventArgs(CamtasiaLicenseInfo licenseInfo)
        {
            LicenseInfo = licenseInfo;
        }

        public CamtasiaLicenseInfo LicenseInfo { get; }
    }
}
