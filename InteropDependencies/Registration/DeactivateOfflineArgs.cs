using System;

namespace InteropDependencies.Registration
{
    public class DeactivateOfflineArgs : EventArgs
    {
        public DeactivateOfflineArgs(string offlineDeactivationCertificate)
        {
            OfflineDeactivationCertificate = offlineDeactivationCertificate;
        }

        /// <summary>
        /// The deactivation certificate text to take to the web site.
        /// </summary>
        public string OfflineDeactivationCertificate { get; }
    }
}
