namespace UI.ViewModel
{
    /// <summary>
    /// The licensing windows a product can ask for. The second group are the debug menu's names
    /// for the same windows.
    /// </summary>
    public enum WindowEnum
    {
        None,
        Account,
        Registration,
        SoftwareKey,
        TrialReminder,
        TrialWelcome,
        WaitingForSignInWindow,
        SignedInWelcome,
        TrialEnded,
        TrialExpired,
        WaitingForLicense,
        LicenseRetry,
        LeaseExpired,
        LeaseExpiredNoInternet,
        SubscriptionExpired,
        SubscriptionExpiredPassive,
        OfflineActivationKeyInput,
        TokenIssuerUnreachable,

        Welcome = TrialWelcome,
        WelcomeRegA = SignedInWelcome,
        EnterKey = SoftwareKey,
        RegExpired = SubscriptionExpired,
        RegExpiredPassive = SubscriptionExpiredPassive,
        NoNetwork = LeaseExpiredNoInternet,
        OfflineActivate = OfflineActivationKeyInput,
        RegA = WaitingForSignInWindow,
        RegC = WaitingForLicense,
        NO_WINDOW = None,
    }
}
