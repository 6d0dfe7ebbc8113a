using System;

namespace Identity.Product.UI.Impl
{
    /// <summary>
    /// Simple DTO for capturing what the UI customer will see about their license
    /// </summary>
    public class SimpleLicenseInfo
    {
        /// <summary>
        /// licensetype
        /// </summary>
        public LicenseType LicenseType { get; set; }
        /// <summary>
        /// Is this a business license, default is false
        /// </summary>
        public bool IsBusinessLicense { get; set; }
        /// <summary>
        /// Does the user have maintenance?
        /// </summary>
        public bool HasMaintenance { get; set; }
        /// <summary>
        /// If trial or subscription, the pertinent date
        /// </summary>
        public DateTime ExpirationDate { get; set; }
        /// <summary>
        /// Subscription WebView URL for sign in or detail
        /// </summary>
        public string SubscriptionWebViewUrl { get; set; }
    }
}
