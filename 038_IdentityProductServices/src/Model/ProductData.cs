using System.Collections.Generic;
using System.Windows.Media;

namespace Identity.Product.Services.Model
{
    /// <summary>
    /// Information about the product
    /// </summary>
    public sealed class ProductData
    {
        /// <summary>
        /// If the product uses OAuth, this is where the Credentials are stored
        /// </summary>
        public OAuth2Credentials Credentials { get; set; }

        /// <summary>
        /// The language code of the product.
        ///  
        /// This data member is required to boot up the product.
        /// To boot the product nothing more is needed but a string.
        /// </summary>
        public string LanguageCode { get; set; }

        /// <summary>
        /// The name of the product.
        /// 
        /// This data member is required to boot up the product.
        /// To boot the product nothing more is needed but a string.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The version of the product.
        /// 
        /// This data member is required to boot up the product.
        /// To boot the product nothing more is needed but a string.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// The icon to display
        /// </summary>
        public ImageSource Icon { get; set; }

        /// <summary>
        /// Are profile-specific caches allowed
        /// </summary>
        public IList<string> ProfileCacheFolders { get; } = new List<string>();

        /// <summary>
        /// Folders that should be nuked on upgrade - profile support
        /// </summary>
        public IList<string> ProfileCacheLegacyVersions { get; } = new List<string>();

        /// <summary>
        /// Is key polling allowed when this program is open
        /// </summary>
        public bool AllowKeyPolling { get; set; }

        /// <summary>
        /// If uninstall, it will only show uninstall in control panel
        /// </summary>
        public bool ShowUninstallInformation { get; set; }

        /// <summary>
        /// If colors are specified for this type of product, the colors will override
        /// the default set of colors
        /// </summary>
        public Colors ProductColors { get; set; } = new Colors();

        /// <summary>
        /// If the product doesn't support trial mode
        /// </summary>
        public bool IsUnlimitedTrial { get; set; }

        /// <summary>
        /// Whether or not to change the "Start your x day trial" button to the trial length provided
        /// </summary>
        public bool ShowStartTrialWithTrialLength { get; set; }
        /// <summary>
        /// Defaults to true, so the subscription-expired footer shows unless a product turns it
        /// off.
        /// </summary>
        public bool ShouldShowSubscriptionExpiredFooter { get; set; } = true;
        /// <summary>
        /// Specifies if the Footer label showing Subscription Expired should be orange (false) or white (true)
        /// </summary>
        public bool ShowWatermarkSubscriptionExpiredFooterLabel { get; set; } = true;
        /// <summary>
        /// Does the product support online license checks.
        /// This property defaults to true. Each product versions should define whether to enable it
        /// </summary>
        public bool EnableSignIn { get; set; } = true;

        /// <summary>
        /// can a user use offline activation
        /// </summary>
        public bool ShowOfflineActivation { get; set; }

        /// <summary>
        /// Starts empty and is read-only, so callers add survey names to the existing list rather
        /// than replacing it.
        /// </summary>
        public IList<string> SurveysWanted { get; } = new List<string>();

        /// <summary>
        /// Every colour defaults to null, and null means the default colour for that element stays
        /// in effect.
        /// </summary>
        public class Colors
        {
            public Color? TextBoxBorderColor { get; set; } = null;

            public Color? TextBoxBorderHoverColor { get; set; } = null;

            public Color? TextBoxBorderFocusColor { get; set; } = null;

            public Color? DaysLeftIndicatorColor { get; set; } = null;

            // <summary>
            // This can be used to override the default blue color of links.
            // </summary>
            public Color? LinkColorOverride { get; set; } = null;
            
            // <summary>
            // this can be used to override the default blue color for links in the content area of the apps.
            // This should be used sparingly and as a last resort.
            // </summary>
            public Color? ContentAreaLinkColorOverride { get; set; } = null;

            // <summary>
            // this can be used to override the default white color for text in the sign-in window.
            // </summary>
            public Color? TextColor { get; set; } = null;

            /// <summary>
            /// Allows product to override corner color brushes that appear on the Account dropdown.
            /// </summary>
            public Color? AccountDropdownCornerColorBrush { get; set; } = null;
        }
    }
}
