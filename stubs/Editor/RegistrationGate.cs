// Stand-in for the native engine's licence gate: it reports no licence and refuses every key,
// activation, refresh and trial reset; it reaches no licence server, so a key's unlock answers host
// unreachable, as the connection check does. Nothing here can make a licence valid.
using System;
using System.Collections.Generic;
using InteropDependencies.Registration;

namespace Editor
{
    public class RegistrationGate : IRegistrationGate
    {
        public event EventHandler<EventArgs> KeyValidated;
        public event EventHandler<ActivationStateChangedEventArgs> ActivationStateChanged;
        public event EventHandler<LicenseInfoChangedEventArgs> LicenseInfoChanged;
        public event EventHandler<LicensePlanChangedEventArgs> LicensePlanChanged;

        public bool IsRegistrationValid() => false;

        public CamtasiaLicenseInfo GetLicenseInfo() => new CamtasiaLicenseInfo { ErrorCode = ActivationErrorCode.InvalidRegistrationKey, LicenseType = LicenseType.NoLicense };

        public LicensePlan GetLicensePlan() => new LicensePlan();

        public IEnumerable<LicenseFeature> GetLicenseFeatures() => new LicenseFeature[0];

        public void RefreshLicenseInfo()
        {
        }

        public ActivationErrorCode RefreshLicense() => ActivationErrorCode.InvalidRegistrationKey;

        public bool NeedAlertForLicenseNeedsRefresh() => false;

        public ActivationErrorCode GetActivationErrorCode() => ActivationErrorCode.InvalidRegistrationKey;

        public ActivationErrorCode StartupRefreshResult() => ActivationErrorCode.InvalidRegistrationKey;

        public ActivationErrorCode VerifyConnection() => ActivationErrorCode.HostUnreachable;

        public ActivationErrorCode Unlock(string key, bool isUpgrade) => VerifyConnection();

        public ActivationErrorCode UnlockWithAccount(string accessToken, string obsaDexId, bool isStartup) => ActivationErrorCode.InvalidActivationKey;

        public int UnlockOffline(string key, string licenseCertificateFromWeb) => (int)ActivationErrorCode.InvalidActivationKey;

        public int GetActivationCertificateRequest(ref string certificateRequest) => (int)ActivationErrorCode.RequestFailed;

        public bool ReturnLicenseSeatToServer() => false;

        public bool ResetTrial() => false;

        public void Purchase()
        {
        }

        public void AskMeLater()
        {
        }
    }
}
