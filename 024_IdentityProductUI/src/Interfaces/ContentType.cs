namespace Identity.Product.UI.Interfaces
{
    /// <summary>
    /// The licensing screens whose content an IContentProvider supplies.
    /// </summary>
    public enum ContentType
    {
        Welcome,
        SignedInWelcome,
        ContinueTrial,
        EnterKey,
        Registration,
        Expired,
        TrialEnded,
        WaitingForLicense,
        LeaseExpired,
        LeaseExpiredNoInternet,
        SubscriptionExpired,
        SubscriptionExpiredPassive,
        OfflineActivationKeyInput,
        TokenIssuerUnreachable,
    }
}
