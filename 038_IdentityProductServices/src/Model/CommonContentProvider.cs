/*
 * Builds the text-and-image view models shown for each licensing and sign-in state. It fills them
 * from localized resource strings plus the product name, product icon URL and user profile given
 * to the constructor. GetContent maps each ContentType to one virtual factory method, so a
 * subclass can replace a single screen and keep the dispatch. Subclasses must also supply the
 * product-specific links through the abstract getters. Every call creates a new ContentViewModel
 * and nothing is cached, so values read from the profile, such as trial days left or display name,
 * reflect its state at the time of the call.
 */
using System;
using Identity.Product.UI.ViewModel;
using Identity.Product.UI.Interfaces;
using CommonManagedRes;
using System.Windows.Media.Imaging;

namespace Identity.Product.Services.Model
{
    /// <summary>
    /// CommonContentProvider
    /// </summary>
    public abstract class CommonContentProvider : IContentProvider
    {
        /// <summary>
        /// WPF pack URI to an image resource inside a referenced assembly, used only when the
        /// signed-in user's picture URL is null.
        /// </summary>
        private const string _defaultUserImageUrl = "pack://application:,,,/WPFCommonControls;component/Resources/default-user.png";
        /// <summary>
        /// Stored by reference, so later changes made to the same profile object show up in content
        /// built afterwards.
        /// </summary>
        private UserProfile _userProfile = null;
        private string _productName;
        /// <summary>
        /// Passed to the Uri constructor without a UriKind, so it must be an absolute URI;
        /// otherwise building any screen that shows the icon throws UriFormatException.
        /// </summary>
        private string _productIconUrl;
        /// <summary>
        /// Product-specific link lookups that this class itself never calls; each subclass supplies
        /// the URLs.
        /// </summary>
        public abstract Uri GetHelpLink(AssistanceType linkType);
        public abstract Uri GetPreviousVersionDownloadLink();
        public abstract Uri GetRedirectLink();
        public abstract Uri GetSignInLink();
        public abstract Uri GetSignOutLink();
        public abstract Uri GetSignOutRedirectLink();
        public abstract Uri GetUpgradeCenterLink();

        /// <summary>
        /// The common content provider returns the content for each unique case that is
        /// common to the current video products
        /// </summary>
        /// <param name="userProfile"></param>
        /// <param name="productName"></param>
        /// <param name="productIconUrl"></param>
        protected CommonContentProvider(UserProfile userProfile, string productName, string productIconUrl)
        {
            // All three arguments are required, and a null raises ArgumentNullException naming the
            // parameter, so the factory methods can use the fields without their own checks.
            _userProfile = userProfile ?? throw new ArgumentNullException(nameof(userProfile));
            _productName = productName ?? throw new ArgumentNullException(nameof(productName));
            _productIconUrl = productIconUrl ?? throw new ArgumentNullException(nameof(productIconUrl));
        }

        /// <summary>
        /// Each listed ContentType goes to its matching virtual method. Any other value, including
        /// a member added to the enum later, throws NotImplementedException, so a new screen needs
        /// its own case here.
        /// </summary>
        public IContent GetContent(ContentType contentType)
        {
            switch (contentType)
            {
                case ContentType.Welcome:
                    return WelcomeContentVM();

                case ContentType.SignedInWelcome:
                    return SignedInWelcomeContentVM();

                case ContentType.ContinueTrial:
                    return ContinueTrialContentVM();

                case ContentType.EnterKey:
                    return EnterKeyContentVM();

                case ContentType.Registration:
                    return RegistrationContentVM();

                case ContentType.Expired:
                    return ExpiredContentVM();

                case ContentType.TrialEnded:
                    return TrailEndedContentVM();

                case ContentType.WaitingForLicense:
                    return WaitingForLicenseContentVM();

                case ContentType.LeaseExpired:
                    return LeaseExpiredContentVM();

                case ContentType.LeaseExpiredNoInternet:
                    return LeaseExpiredNoInternetContentVM();

                case ContentType.SubscriptionExpired:
                    return SubscriptionExpiredContentVM();

                case ContentType.SubscriptionExpiredPassive:
                    return SubscriptionExpiredPassiveContentVM();

                case ContentType.OfflineActivationKeyInput:
                    return OfflineActivationKeyInputVM();

                case ContentType.TokenIssuerUnreachable:
                    return TokenIssuerUnreachableVM();

                default:
                   throw new NotImplementedException();
            }
        }
        /// <summary>
        /// Common error content provider. 
        /// </summary>
        /// <param name="wasOpenedFromFileMenu"></param>
        /// <returns></returns>
        public IContent GetLicenseRetryContentVM(bool wasOpenedFromFileMenu)
        {
            // When opened from the file menu, the body is only the not-found label; otherwise the
            // try-again label is appended after one space, so "A {0}." and "B." become "A {0}.
            // B.".
            string bodyText = wasOpenedFromFileMenu ? IdentityProductSDK.WeCouldNotFindLicenseLabel :
                string.Join(" ", [
                IdentityProductSDK.WeCouldNotFindLicenseLabel,
                    IdentityProductSDK.TryAgainOrGoBackLabel]); ;

            // The email fills the {0} placeholder; when the profile's User or email is null, the
            // ?. chain passes null, which string.Format renders as an empty string.
            return new ContentViewModel()
            {
                BodyText = string.Format(bodyText, _userProfile?.User?.EmailAddress) ?? string.Empty,
                Headline = IdentityProductSDK.LicenseNotFoundLabel ?? string.Empty,
            };
        }
        /// <summary>
        /// The product name fills {0} of the headline, while the body is a fixed resource string.
        /// </summary>
        public virtual IContent WelcomeContentVM()
        {
            return new ContentViewModel()
            {
                BodyText = IdentityProductSDK.WelcomeContentData_Body,
                Headline = string.Format(IdentityProductSDK.WelcomeContentData_Headline, _productName),
                Image = new BitmapImage(new Uri(_productIconUrl))
            };
        }
        /// <summary>
        /// Reads _userProfile.User directly, so User must be non-null. Only a null
        /// ProfilePictureUrl falls back to the default image; any other value must be an absolute
        /// URI.
        /// </summary>
        public virtual IContent SignedInWelcomeContentVM()
        {
            return new ContentViewModel()
            {
                Headline = string.Format(IdentityProductSDK.Sign_In_Welcome_Headline, _userProfile.User.DisplayName),
                BodyText = string.Format(IdentityProductSDK.GetStartedTrialLabel, _productName),
                Image = new BitmapImage(new Uri(_userProfile.User.ProfilePictureUrl ?? _defaultUserImageUrl, UriKind.Absolute)),
                ImageCornersAreRounded = true
            };
        }
        /// <summary>
        /// The headline shows TrialDaysLeft as it is at call time, e.g. 5 fills {0} with 5; a
        /// missing resource string becomes an empty format string, giving an empty headline.
        /// </summary>
        public virtual IContent ContinueTrialContentVM()
        {
            return new ContentViewModel()
            {
                BodyText = string.Format(IdentityProductSDK.ToGetMoreOutTrialLabel, _productName),
                Headline = string.Format(IdentityProductSDK.YourTrialExpiresDaysLabel ?? string.Empty, _userProfile.TrialDaysLeft),
                Image = new BitmapImage(new Uri(_productIconUrl))
            };
        }
        /// <summary>
        /// The key-entry screen shows no image, so no icon URL is parsed here.
        /// </summary>
        public virtual IContent EnterKeyContentVM()
        {
            return new ContentViewModel()
            {
                BodyText = IdentityProductSDK.LearnWhereFindKeyLabel,
                Headline = IdentityProductSDK.EnterSoftwareKeyLabel_SaaS ?? string.Empty,
                DisplayImage = false
            };
        }
        public virtual IContent RegistrationContentVM()
        {
            return new ContentViewModel()
            {
                BodyText = string.Format(IdentityProductSDK.RegistrationContentData_Body, _productName),
                Headline = IdentityProductSDK.RegistrationContentData_Headline,
                Image = new BitmapImage(new Uri(_productIconUrl))
            };
        }
        public virtual IContent ExpiredContentVM()
        {
            return new ContentViewModel()
            {
                BodyText = IdentityProductSDK.PurchaseNowLabel ?? string.Empty,
                Headline = IdentityProductSDK.TrialExpiredLabel ?? string.Empty,
                Image = new BitmapImage(new Uri(_productIconUrl))
            };
        }
        /// <summary>
        /// Uses the same strings and icon as ExpiredContentVM; as separate virtual methods, each
        /// can be overridden without affecting the other.
        /// </summary>
        public virtual IContent TrailEndedContentVM()
        {
            return new ContentViewModel()
            {
                BodyText = IdentityProductSDK.PurchaseNowLabel ?? string.Empty,
                Headline = IdentityProductSDK.TrialExpiredLabel ?? string.Empty,
                Image = new BitmapImage(new Uri(_productIconUrl))
            };
        }
        /// <summary>
        /// Only text is set here; no Image is assigned.
        /// </summary>
        public virtual IContent WaitingForLicenseContentVM()
        {
            return new ContentViewModel()
            {
                BodyText = IdentityProductSDK.CheckingForLicenseText ?? string.Empty,
                Headline = IdentityProductSDK.CheckingForLicenseLabel ?? string.Empty
            };
        }
        public virtual IContent LeaseExpiredContentVM()
        {
            return new ContentViewModel()
            {
                BodyText = string.Format(IdentityProductSDK.LeaseExpiredBody, _productName),
                Headline = IdentityProductSDK.LeaseExpiredLabel,
                Image = new BitmapImage(new Uri(_productIconUrl))
            };
        }
        /// <summary>
        /// string.Format gets no arguments, so the body resource must not contain placeholders such
        /// as {0}. Unlike the online lease-expired body, the product name is not inserted.
        /// </summary>
        public virtual IContent LeaseExpiredNoInternetContentVM()
        {
            return new ContentViewModel()
            {
                BodyText = string.Format(IdentityProductSDK.ExpiredLicenseCachedAndNoInternetBody),
                Headline = IdentityProductSDK.LeaseExpiredLabel,
                Image = new BitmapImage(new Uri(_productIconUrl))
            };
        }
        public virtual IContent SubscriptionExpiredContentVM()
        {
            return new ContentViewModel()
            {
                BodyText = string.Format(IdentityProductSDK.SubscriptionExpiredBody, _productName),
                Headline = IdentityProductSDK.SubscriptionExpiredLabel,
                Image = new BitmapImage(new Uri(_productIconUrl))
            };
        }
        /// <summary>
        /// Shares the headline with SubscriptionExpiredContentVM and differs only in its body
        /// resource.
        /// </summary>
        public virtual IContent SubscriptionExpiredPassiveContentVM()
        {
            return new ContentViewModel()
            {
                BodyText = string.Format(IdentityProductSDK.SubscriptionExpiredPassiveBody, _productName),
                Headline = IdentityProductSDK.SubscriptionExpiredLabel,
                Image = new BitmapImage(new Uri(_productIconUrl))
            };
        }

        public virtual IContent OfflineActivationKeyInputVM()
        {
            return new ContentViewModel
            {
                BodyText = string.Format(IdentityProductSDK.OfflineActivationKeyInputBody, _productName),
                Headline = IdentityProductSDK.OfflineActivationKeyInputLabel,
                Image = new BitmapImage(new Uri(_productIconUrl))
            };
        }

        /// <summary>
        /// Unlike the other screens, this one sets the body alignment explicitly, to left.
        /// </summary>
        public virtual IContent TokenIssuerUnreachableVM()
        {
            return new ContentViewModel
            {
                BodyText = string.Format(IdentityProductSDK.TokenIssuerUnreachableBody, _productName),
                Headline = IdentityProductSDK.TokenIssuerUnreachableHeader,
                DisplayImage = false,
                BodyTextAlignment = System.Windows.TextAlignment.Left
            };
        }
    }
}
