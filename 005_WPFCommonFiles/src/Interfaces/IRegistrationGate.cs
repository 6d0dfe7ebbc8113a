/*
 * Defines the licensing operations: queries for registration, key, license type, product id and
 * trial state. It also has online and offline activation and deactivation calls that return error
 * codes or ints, and events raised when a key is validated or the activation state changes.
 */
using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
    public interface IRegistrationGate
    {
        event EventHandler<EventArgs> KeyValidated; 
        bool IsRegistered();
        string GetRegistrationKey();
        string GetRegistrationKeyWithHyphens();
        LicenseType GetLicenseType();
        int GetProductID();
        string GetKeyProductVersion();
        bool IsExpired();
        int TrialLength();
        int TrialDaysLeft();
        bool IsRegistrationValid();
        ActivationErrorCode CheckActivationState();
        void SendRegistrationInfo();
        void Purchase();
        ActivationErrorCode Unlock(string strKey);
        bool ResetTrial();
        void SetServerEnvironment(ServerEnvironment serverEnvironment);
        bool ReturnLicenseSeatToServer();
        event EventHandler<ActivationStateChangedEventArgs> ActivationStateChanged;
        /// <summary>
        /// certificateRequest is passed by ref so the call can fill it in, and the int result comes
        /// back separately.
        /// </summary>
        int GetActivationCertificateRequest(string key, ref string certificateRequest);
        int GetDeactivationCertificateRequest(ref string certificateRequest);
        int UnlockOffline(string key, string licenseCertificateFromWeb);
        void DeleteRegInfoFile(int majorVersion);
        void DeleteLicenseCacheFiles();
    }
}
