namespace Identity.Product.UI
{
    /// <summary>
    /// Licence errors the identity UI reacts to; LeaseExpired and RefreshCallFailed both show the
    /// lease-expired window.
    /// </summary>
    public enum LicenseErrorCode
    {
        None = 0,
        NetworkConnectionFailed = 1,
        LeaseExpired = 2,
        RefreshCallFailed = 3,
        SubscriptionExpired = 4,
        TokenIssuerUnreachable = 5,
    }
}
