/*
 * Holds the licensing window's state and routes its actions. Button and link commands go to the
 * user-action service and the account controller, and the current view state decides which content
 * is shown. Setting CurrentViewState records the view it replaced and raises a change for Content.
 * Content is computed from the state through ContentTypeOf and the content provider. The product
 * and profile view models are built once in the constructor from the same controller and actions;
 * PurchaseVm starts empty and can be replaced. ShowNextView asks the view-state controller for the
 * next state and assigns it through the same setter.
 */
using System.Windows.Input;
using Identity.Product.Common.Model;
using Identity.Product.UI.Interfaces;
using UI.Interfaces;
using UI.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.ViewModel
{
    /// <summary>
    /// The identity (licensing) window's state: which view shows, the key being entered, the
    /// product, profile and trial, and the commands of its buttons and links.
    /// </summary>
    public sealed class IdentityViewModel : ViewModelBase
    {
        private readonly IContentProvider _provider;
        private readonly IAccountControllerImpl _controller;
        private readonly IViewStateController _viewStateController;
        private LicensingUIViewStates.ViewState _currentViewState;
        /// <summary>
        /// While this is Unknown, the enum's default, InitialViewState reports the current state
        /// instead.
        /// </summary>
        private LicensingUIViewStates.ViewState _initialViewState;
        /// <summary>
        /// This flag is separate from ProfileVm.SignedIn, and this class does not copy one to the
        /// other.
        /// </summary>
        private bool _signedIn;
        private string _key;
        private bool _isUnlocked;
        private bool _onlyFoundOlderKeys;

        public IdentityViewModel(IContentProvider provider, IButtonLabelsProvider buttonLabelsProvider, IAccountControllerImpl controller, IProductAction productAction, IUserAction userAction, IViewStateController viewStateController)
        {
            _provider = provider;
            _controller = controller;
            _viewStateController = viewStateController;
            ButtonLabels = buttonLabelsProvider;
            ProductVm = new ProductViewModel(productAction);
            ProfileVm = new ProfileViewModel(controller, userAction);

            // The user-action commands use ?., so a missing userAction makes them do nothing; the
            // controller commands call the controller directly.
            NeedHelpCommand = new RelayCommand(() => userAction?.NeedHelp());
            LeaseExpiredNeedHelpCommand = new RelayCommand(() => userAction?.LeaseExpiredNeedHelp());
            FindYourSoftwareKeyCommand = new RelayCommand(() => userAction?.LearnWhereToFindYourSoftwareKey());
            TutorialCommand = new RelayCommand(() => userAction?.Tutorial());
            ViewAccountCommand = new RelayCommand(() => userAction?.ShowMyAccount());
            SubscriptionExpiredLearnMoreCommand = new RelayCommand(() => userAction?.SubscriptionExpiredLearnMore());
            // The controller receives this view model itself, not the key text.
            EnterUnlockKeyCommand = new RelayCommand(() => _controller.UnlockProductRequest(this));
            SignInOrSwitchAccountsCommand = new RelayCommand(SignInOrSwitchAccounts);
            CheckForLicenseCommand = new RelayCommand(() => _controller.CheckForLicense(false));
            // Only marks the trial started; its expiry stays with the profile and the licence engine.
            StartTrialCommand = new RelayCommand(() => _controller.StartTrial());
            // The awaited result is written to IsUnlocked, which raises its change when the call
            // returns. Key is sent as it stands, even when it is null or empty.
            UnlockCommand = new AsyncCommand(async () => IsUnlocked = await _controller.UnlockProductFromKeyAsync(Key));
            // The controller refuses offline activation while the server is reachable (it says
            // so); otherwise the key goes on to the unlocker's offline activation.
            ActivateOfflineCommand = new RelayCommand(() =>
            {
                if (!_controller.HandleOfflineActivation())
                {
                    _controller.ActivateOffline(Key);
                }
            });
        }

        public IButtonLabelsProvider ButtonLabels { get; }

        public ProductViewModel ProductVm { get; set; }

        public ProfileViewModel ProfileVm { get; }

        public PurchaseViewModel PurchaseVm { get; set; } = new PurchaseViewModel();

        public LicensingUIViewStates.ViewState CurrentViewState
        {
            get => _currentViewState;
            set
            {
                // The view left behind is kept so key entry can go back to it.
                var prior = _currentViewState;
                // SetProperty returns false when the value is the same, so setting the current
                // state again keeps PriorViewState and raises nothing. For example, going from
                // TrialWelcomeWindow to SoftwareKey makes PriorViewState TrialWelcomeWindow.
                if (SetProperty(ref _currentViewState, value))
                {
                    PriorViewState = prior;
                    // Content is computed from the state, so its change has to be raised by hand
                    // here.
                    OnPropertyChanged(nameof(Content));
                }
            }
        }

        public LicensingUIViewStates.ViewState InitialViewState
        {
            // Assigning Unknown again brings back the fallback to the current state.
            get => _initialViewState == LicensingUIViewStates.ViewState.Unknown ? _currentViewState : _initialViewState;
            set => SetProperty(ref _initialViewState, value);
        }

        public LicensingUIViewStates.ViewState PriorViewState { get; set; }

        /// <summary>
        /// The headline, text and image for the current view, from the product's content provider;
        /// the licence retry view has content of its own.
        /// </summary>
        public IContent Content => _provider == null ? null
            : CurrentViewState == LicensingUIViewStates.ViewState.LicenseRetry ? _provider.GetLicenseRetryContentVM(false)
            : ContentTypeOf(CurrentViewState) is ContentType contentType ? _provider.GetContent(contentType) : null;

        public bool SignedIn { get => _signedIn; set => SetProperty(ref _signedIn, value); }

        public string Key { get => _key; set => SetProperty(ref _key, value); }

        public string OriginalKey { get; set; }

        /// <summary>
        /// Reads OriginalKey, not the Key being typed, so editing Key does not change it.
        /// </summary>
        public bool HasKey => !string.IsNullOrEmpty(OriginalKey);

        public bool KeyRegistered { get; set; }

        public ActivationType ActivationType { get; set; }

        public bool IsUnlocked { get => _isUnlocked; set => SetProperty(ref _isUnlocked, value); }

        public bool ActivatedWithFoundKeyAutomatically { get; set; }

        public bool OnlyFoundOlderKeys { get => _onlyFoundOlderKeys; set => SetProperty(ref _onlyFoundOlderKeys, value); }

        public ICommand NeedHelpCommand { get; }

        public ICommand LeaseExpiredNeedHelpCommand { get; }

        public ICommand FindYourSoftwareKeyCommand { get; }

        public ICommand TutorialCommand { get; }

        public ICommand ViewAccountCommand { get; }

        public ICommand SubscriptionExpiredLearnMoreCommand { get; }

        public ICommand EnterUnlockKeyCommand { get; }

        public ICommand SignInOrSwitchAccountsCommand { get; }

        public ICommand CheckForLicenseCommand { get; }

        public ICommand StartTrialCommand { get; }

        public AsyncCommand UnlockCommand { get; }

        public ICommand ActivateOfflineCommand { get; }

        /// <summary>
        /// Goes to the view the user's profile calls for, as after a sign-in.
        /// </summary>
        public void ShowNextView()
        {
            CurrentViewState = _viewStateController.NextViewBasedOnUserProfile();
        }

        private void SignInOrSwitchAccounts()
        {
            // Switching accounts signs the current one out first.
            if (SignedIn && !_controller.SignOutOfAccount(true, false))
            {
                // When the sign-out is refused, the method stops here: the current account stays
                // signed in and no sign-in starts.
                return;
            }

            // Reached when no account is signed in, or after the sign-out succeeded.
            _controller.SignInToAccount();
        }

        /// <summary>
        /// Maps a view state to the kind of content the provider supplies, and several states share
        /// one kind. For example, SoftwareKey, EnterKeyViewState and ProductKeyEntry all give
        /// EnterKey. States with no case, such as WaitingForSignInWindow, give null. Content
        /// handles LicenseRetry before calling this.
        /// </summary>
        public static ContentType? ContentTypeOf(LicensingUIViewStates.ViewState viewState)
        {
            switch (viewState)
            {
                case LicensingUIViewStates.ViewState.TrialWelcomeWindow: return ContentType.Welcome;
                case LicensingUIViewStates.ViewState.SignedInWelcomeWindow: return ContentType.SignedInWelcome;
                case LicensingUIViewStates.ViewState.TrialReminderWindow:
                case LicensingUIViewStates.ViewState.TransitionToTrialReminder: return ContentType.ContinueTrial;
                case LicensingUIViewStates.ViewState.SoftwareKey:
                case LicensingUIViewStates.ViewState.EnterKeyViewState:
                case LicensingUIViewStates.ViewState.ProductKeyEntry: return ContentType.EnterKey;
                case LicensingUIViewStates.ViewState.RegistrationWindow: return ContentType.Registration;
                case LicensingUIViewStates.ViewState.TrialExpiredWindow:
                case LicensingUIViewStates.ViewState.TransitionToTrialExpired: return ContentType.Expired;
                case LicensingUIViewStates.ViewState.TrialEnded: return ContentType.TrialEnded;
                case LicensingUIViewStates.ViewState.WaitingForLicense: return ContentType.WaitingForLicense;
                case LicensingUIViewStates.ViewState.LeaseExpired: return ContentType.LeaseExpired;
                case LicensingUIViewStates.ViewState.LeaseExpiredNoInternet:
                case LicensingUIViewStates.ViewState.TransitionToLeaseExpiredNoInternet: return ContentType.LeaseExpiredNoInternet;
                case LicensingUIViewStates.ViewState.SubscriptionExpired: return ContentType.SubscriptionExpired;
                case LicensingUIViewStates.ViewState.SubscriptionExpiredPassive: return ContentType.SubscriptionExpiredPassive;
                case LicensingUIViewStates.ViewState.OfflineActivationKeyInput: return ContentType.OfflineActivationKeyInput;
                case LicensingUIViewStates.ViewState.TokenIssuerUnreachable: return ContentType.TokenIssuerUnreachable;
                default: return null;
            }
        }
    }
}
