/*
 * Account and license operations the UI relies on: signing in and out, unlocking from a key
 * asynchronously, polling for a key with an action to run on denial, starting or resetting a
 * trial, checking, refreshing and activating a license, offline activation, and purchase or
 * renewal.
 */
using System;
using System.Threading.Tasks;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Interfaces
{
    /// <summary>
    /// TrialDaysRemaining and TrialExtended expose trial state alongside the operations.
    /// </summary>
    public interface IAccountControllerImpl
    {
        void SignInToAccount();

        void SignInToRetrieveKey();

        bool SignOutOfAccount(bool signOutOfBrowser, bool forceSignOut);

        Task<bool> UnlockProductFromKeyAsync(string key);

        Task KeyPollingAsync(Action keyDenialAction);

        bool TrialReset();

        void UnlockProductRequest(IdentityViewModel pvm);

        void CancelIdentitySignIn(bool shouldShutdown);

        void WaitForLicense();

        void CheckForLicense(bool doPreliminaryCheck);

        void CancelCheckingForLicense();

        void HandleCheckForLicenseFailed();

        Task<bool> RefreshLicenseAsync();

        bool Activate();

        void StartTrial();

        int TrialDaysRemaining { get; }

        bool TrialExtended { get; }

        bool HandleOfflineActivation();

        void ActivateOffline(string key);

        void PurchaseOrRenew(bool isSubscription);
    }
}
