using System;

namespace InteropDependencies.Registration
{
    /// <summary>
    /// Gate through which the engine deactivates the licence without a connection.
    /// </summary>
    public interface IDeactivateOfflineGate
    {
        /// <summary>
        /// Starts the offline deactivation; the certificate arrives through
        /// <see cref="OfflineDeactivationCertificateChanged"/>.
        /// </summary>
        void DeactiveOffline();

        event EventHandler<DeactivateOfflineArgs> OfflineDeactivationCertificateChanged;
    }
}
