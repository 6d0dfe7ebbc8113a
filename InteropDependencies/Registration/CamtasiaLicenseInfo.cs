/*
 * Mutable holder for licence details: any code holding a reference can change any field, and
 * nothing checks the fields against each other.
 */
using System;

namespace InteropDependencies.Registration
{
    /// <summary>
    /// The state of the current licence, as the engine reports it.
    /// </summary>
    public class CamtasiaLicenseInfo
    {
        public ActivationErrorCode ErrorCode { get; set; }

        public ActivationType ActivationType { get; set; }

        public LicenseType LicenseType { get; set; }

        public string Key { get; set; }

        public string OrganizationName { get; set; }

        public bool IsBusinessLicense { get; set; }

        public bool IsOfflineActivated { get; set; }

        /// <summary>
        /// Unset dates stay DateTime.MinValue and unset enums stay 0, so an empty object cannot be
        /// told apart from one filled with those values.
        /// </summary>
        public DateTime ExpirationDate { get; set; }

        public string MaintID { get; set; }

        public DateTime MaintExpirationDate { get; set; }

        public bool MaintenanceIsAutoRenewing { get; set; }

        public string MaintenanceWebViewUrl { get; set; }
    }
}
