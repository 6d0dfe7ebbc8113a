/*
 * Shows the signed-in account in the sign-in control and the account popup, and forwards account
 * actions. Sign-in and sign-out go to the account controller, and the other links go to the
 * user-action service; each one does nothing when its service is null. Callers push account data
 * in through Update, then call LoadProfileImage to turn the stored picture URL into an image.
 * ShowAccountPopup opens the popup, with an optional subscription URL.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Identity.Product.UI.Impl;
using Identity.Product.UI.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.ViewModel
{
    /// <summary>
    /// The signed-in account as the sign-in control and the account window show it, with the
    /// account commands.
    /// </summary>
    public sealed class ProfileViewModel : ViewModelBase
    {
        private readonly IAccountControllerImpl _controller;
        private readonly IUserAction _userAction;
        private bool _signedIn;
        private bool _loading;
        private string _displayName;
        private string _emailAddress;
        private string _profilePictureUrl;
        private ImageSource _profileImage;
        private SimpleLicenseInfo _licenseInfo;
        private bool _isPopupOpen;
        private bool _showLicenseInfo;
        private bool _hasSubscriptionMessageToShow;
        private bool _canCheckForUpdates;
        private bool _isProductUpdateAvailable;

        public ProfileViewModel(IAccountControllerImpl controller, IUserAction userAction)
        {
            _controller = controller;
            _userAction = userAction;
            // Sign-in can run only while signed out and sign-out only while signed in; both checks
            // read SignedIn.
            SignInCommand = new RelayCommand(() => _controller?.SignInToAccount(), () => !SignedIn);
            SignOutCommand = new RelayCommand(() => _controller?.SignOutOfAccount(true, false), () => SignedIn);
            MyAccountCommand = new RelayCommand(() => _userAction?.ShowMyAccount());
            AccountHelpCommand = new RelayCommand(() => _userAction?.AccountHelp());
            // Enabled only while CanCheckForUpdates is true, which is set from outside this class.
            CheckForUpdatesCommand = new RelayCommand(() => _userAction?.CheckForUpdates(), () => CanCheckForUpdates);
        }

        /// <summary>
        /// ProductName through ForcedSubscriptionUrl are plain properties that raise no change
        /// notice, so a binding sees later changes only if it reads them again.
        /// </summary>
        public string ProductName { get; set; }

        public Brush ProductColor { get; set; }

        public bool SignInMandatory { get; set; }

        public bool IsTrialStarted { get; set; }

        public bool KeepPopupOpen { get; set; }

        /// <summary>
        /// Set only by ShowAccountPopup, before the popup opens.
        /// </summary>
        public string ForcedSubscriptionUrl { get; private set; }

        public bool SignedIn { get => _signedIn; set => SetProperty(ref _signedIn, value); }

        public bool Loading { get => _loading; set => SetProperty(ref _loading, value); }

        public string DisplayName { get => _displayName; set => SetProperty(ref _displayName, value); }

        public string EmailAddress { get => _emailAddress; set => SetProperty(ref _emailAddress, value); }

        public string ProfilePictureUrl { get => _profilePictureUrl; set => SetProperty(ref _profilePictureUrl, value); }

        public ImageSource ProfileImage { get => _profileImage; set => SetProperty(ref _profileImage, value); }

        public SimpleLicenseInfo LicenseInfo { get => _licenseInfo; set => SetProperty(ref _licenseInfo, value); }

        public bool IsPopupOpen { get => _isPopupOpen; set => SetProperty(ref _isPopupOpen, value); }

        public bool ShowLicenseInfo { get => _showLicenseInfo; set => SetProperty(ref _showLicenseInfo, value); }

        public bool HasSubscriptionMessageToShow { get => _hasSubscriptionMessageToShow; set => SetProperty(ref _hasSubscriptionMessageToShow, value); }

        public bool CanCheckForUpdates { get => _canCheckForUpdates; set => SetProperty(ref _canCheckForUpdates, value); }

        public bool IsProductUpdateAvailable { get => _isProductUpdateAvailable; set => SetProperty(ref _isProductUpdateAvailable, value); }

        public ICommand SignInCommand { get; }

        public ICommand SignOutCommand { get; }

        public ICommand MyAccountCommand { get; }

        public ICommand AccountHelpCommand { get; }

        public ICommand CheckForUpdatesCommand { get; }

        public void Update(bool signedIn, string displayName, string email, string pictureUrl)
        {
            SignedIn = signedIn;
            // Signing out sets the name, email and picture URL to empty strings rather than null.
            DisplayName = signedIn ? displayName : string.Empty;
            EmailAddress = signedIn ? email : string.Empty;
            ProfilePictureUrl = signedIn ? pictureUrl : string.Empty;
            // Every Update ends the loading state, whatever the sign-in result.
            Loading = false;
        }

        public void Update(bool signedIn, string displayName, string email, string pictureUrl, SimpleLicenseInfo licenseInfo)
        {
            Update(signedIn, displayName, email, pictureUrl);
            LicenseInfo = licenseInfo;
            // A subscription URL takes the place of the licence details. For example, a non-empty
            // SubscriptionWebViewUrl gives HasSubscriptionMessageToShow true and ShowLicenseInfo
            // false. With no URL, the licence info shows whenever one was passed, and a null
            // licenseInfo sets both flags to false.
            HasSubscriptionMessageToShow = !string.IsNullOrEmpty(licenseInfo?.SubscriptionWebViewUrl);
            ShowLicenseInfo = licenseInfo != null && !HasSubscriptionMessageToShow;
        }

        /// <summary>
        /// Loads the picture at ProfilePictureUrl; no picture, or one that is no absolute URI,
        /// leaves the image empty.
        /// </summary>
        public void LoadProfileImage()
        {
            // The BitmapImage is built directly from the parsed URI, so it loads from that address
            // itself.
            ProfileImage = Uri.TryCreate(ProfilePictureUrl, UriKind.Absolute, out var uri) ? new BitmapImage(uri) : null;
        }

        public void ShowAccountPopup(string forcedSubscriptionUrl)
        {
            // The URL is stored before IsPopupOpen is raised, so the popup already has it when it
            // opens.
            ForcedSubscriptionUrl = forcedSubscriptionUrl;
            IsPopupOpen = true;
        }

        public void LaunchRedirect(string redirectTarget)
        {
            // Does nothing when no user-action service was given.
            _userAction?.LaunchTarget(redirectTarget);
        }
    }
}
