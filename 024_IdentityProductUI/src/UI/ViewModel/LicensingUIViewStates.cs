/*
 * Lists every view the licensing window can be in, as an enum nested in a static holder class.
 * Unknown is the enum's default value, and IdentityViewModel reads it as "not set". Some states
 * show the same content as others, such as TransitionToTrialReminder and TrialReminderWindow.
 * Several similar names, such as WaitingForLicense and WaitForLicense, are separate values.
 */
namespace UI.ViewModel
{
    /// <summary>
    /// The view states of the licensing (identity) window.
    /// </summary>
    public static class LicensingUIViewStates
    {
        public enum ViewState
        {
            Unknown,
            None,
            Undefined,
            RegistrationWindow,
            SoftwareKey,
            TrialReminderWindow,
            TrialWelcomeWindow,
            WaitingForSignInWindow,
            SignedInWelcomeWindow,
            TrialEnded,
            TrialExpiredWindow,
            WaitingForLicense,
            WaitForLicense,
            WaitingForLicenseViewState,
            LicenseRetry,
            LeaseExpired,
            LeaseExpiredNoInternet,
            SubscriptionExpired,
            SubscriptionExpiredPassive,
            OfflineActivationKeyInput,
            TokenIssuerUnreachable,
            TransitionToTrialReminder,
            TransitionToTrialExpired,
            TransitionToLeaseExpiredNoInternet,
            EnterKeyViewState,
            EnterANewProductKey,
            ProductKeyEntry,
            PromptForLoginWindow,
            CommercialTrialRequest,
            UpdateToLatestVersion,
            WaitingForSignInViewState,
            ExpiredViewState,
            ExpiredManualViewState,
        }
    }
}
