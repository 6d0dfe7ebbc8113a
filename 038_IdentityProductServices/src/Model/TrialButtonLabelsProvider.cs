/*
 * Supplies the localized captions for trial and subscription buttons. Only the start-trial caption
 * depends on state: a product data flag chooses between fixed text and text formatted with the
 * profile's trial length. The other three captions are fixed resource strings.
 */
using CommonManagedRes;
using UI.Interfaces;

namespace Identity.Product.Services.Model
{
    public class TrialButtonLabelsProvider : IButtonLabelsProvider
    {
        private readonly UserProfile _userProfile;
        private readonly ProductData _productData;

        /// <summary>
        /// Kept by reference and read on each access; StartProductFreeButtonLabel needs the product
        /// data, and it needs the profile only when the trial length is shown.
        /// </summary>
        public TrialButtonLabelsProvider(UserProfile userProfile, ProductData productData)
        {
            _userProfile = userProfile;
            _productData = productData;
        }

        public string StartProductFreeButtonLabel
        {
            get
            {
                if (!_productData.ShowStartTrialWithTrialLength)
                {
                    return IdentityProductSDK.StartFreeTrialButtonText;
                }
                else
                {
                    // With a TrialLength of 30, the {0} placeholder becomes 30.
                    return string.Format(IdentityProductSDK.StartTrialButtonText, _userProfile.TrialLength);
                }
            }
        }

        public string SubscriptionExpiredContinueProductFreeButtonLabel
        {
            get
            {
                return IdentityProductSDK.SubscriptionHardExpiredExtendText;
            }
        }

        public string SubscriptionExpiredBuyButtonLabel
        {
            get
            {
                return IdentityProductSDK.BuyNowButton;
            }
        }

        public string NoNetworkConnectionUseProductFreeButtonLabel
        {
            get
            {
                return IdentityProductSDK.UseInTrialButton;
            }
        }
    }
}
