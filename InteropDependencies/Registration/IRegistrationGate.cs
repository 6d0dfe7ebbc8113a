using System;
using System.Collections.Generic;

namespace InteropDependencies.Registration
{
    /// <summary>
    /// Gate through which the engine reports and changes the licence state. The engine does all
    /// licence checks; results come back as <see cref="ActivationErrorCode"/> values.
    /// </summary>
    public interface IRegistrationGate
    {
        event EventHandler<EventArgs> KeyValidated;

        event EventHandler<ActivationStateChangedEventArgs> ActivationStateChanged;

        event EventHandler<LicenseInfoChangedEventArgs> LicenseInfoChanged;

        event EventHandler<LicensePlanChangedEventArgs> LicensePlanChanged;

        bool IsRegistrationValid();

        CamtasiaLicenseInfo GetLicenseInfo();

        LicensePlan GetLicensePlan();

        IEnumerable<LicenseFeature> GetLicenseFeatures();

        /// <summary>
        /// Asks the engine to fetch the licence state again; the result arrives through
        /// <see cref="LicenseInfoChanged"/>.
        /// </summary>
        void RefreshLicenseInfo();

        ActivationErrorCode RefreshLicense();

        bool NeedAlertForLicenseNeedsRefresh();

        ActivationErrorCode GetActivationErrorCode();

        /// <summary>
        /// The result of the licence refresh the engine made at start-up.
        /// </summary>
        ActivationErrorCode StartupRefreshResult();

        ActivationErrorCode VerifyConnection();

        ActivationErrorCode Unlock(string key, bool isUpgrade);

        ActivationErrorCode UnlockWithAccount(string accessToken, string obsaDexId, bool isStartup);

        /// <summary>
        /// Activates with a certificate obtained from the web site; returns an
        /// <see cref="ActivationErrorCode"/> value.
        /// </summary>
        int UnlockOffline(string key, string licenseCertificateFromWeb);

        /// <summary>
        /// The request comes back through <paramref name="certificateRequest"/>; the result is a status code.
        /// </summary>
        int GetActivationCertificateRequest(ref string certificateRequest);

        bool ReturnLicenseSeatToServer();

        bool ResetTrial();

        void Purchase();

        void AskMeLater();
    }
}
