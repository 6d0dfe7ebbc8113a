/*
 * Backs a debug menu whose commands open identity and licensing screens on demand. Each command
 * wraps a private method that takes one of two paths. ShowWindow builds a new IdentityWindow for a
 * WindowEnum value, with a fixed user, product branding and a view state derived from that value.
 * ShowActivationError passes an ActivationErrorCode to the injected error handler along with the
 * current main window. The injected services are the only state shared between calls, because each
 * window and its view models are rebuilt on every invocation.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Identity.Product.Services;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.ViewModel;
using Identity.Product.UI.Windows;
using IdentityIntegration;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using Microsoft.Xaml.Behaviors.Core;
using NeverTranslateNS;
using UI.Interfaces;
using UI.ViewModel;
using static UI.ViewModel.LicensingUIViewStates;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles;
using IServerEnvironmentManager = WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager;

namespace WPFCamtasia.DebugMenu;

/// <summary>
/// Exposes one get-only ICommand per screen or error, so a binding always sees the same command
/// instance for the lifetime of the view model.
/// </summary>
public class IdentityAndLicenseDebugMenuViewModel : ViewModelBase, IIdentityAndLicenseDebugMenuViewModel
{
    private readonly IActivationErrorCodeHandler _activationErrorCodeHandler;
    private readonly IIdentityResourcesResolver _identityResourcesResolver;
    private readonly IIdentityColorProvider _identityColorProvider;
    private readonly IServerEnvironmentManager _serverEnvironmentManager;
    private readonly IUrlLauncherGate _urlLauncherGate;
    private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
    /// <summary>
    /// Rejects any null dependency with ArgumentNullException before building the commands, so the
    /// command bodies never need to check the fields. Each ActionCommand is created once here and
    /// is bound to a private method that has no parameters.
    /// </summary>
    public IdentityAndLicenseDebugMenuViewModel(IActivationErrorCodeHandler activationErrorCodeHandler, IIdentityResourcesResolver identityResourcesResolver, IIdentityColorProvider identityColorProvider, IServerEnvironmentManager serverEnvironmentManager, IUrlLauncherGate urlLauncherGate, IApplicationMainWindowWrapper applicationMainWindowWrapper)
    {
        _activationErrorCodeHandler = activationErrorCodeHandler ?? throw new ArgumentNullException(nameof(activationErrorCodeHandler));
        _identityResourcesResolver = identityResourcesResolver ?? throw new ArgumentNullException(nameof(identityResourcesResolver));
        _identityColorProvider = identityColorProvider ?? throw new ArgumentNullException(nameof(identityColorProvider));
        _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
        _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));

        ShowWelcomeWindowCommand = new ActionCommand(ShowWelcomeWindow);
        ShowSignedInWelcomeWindowCommand = new ActionCommand(ShowSignedInWelcomeWindow);
        ShowSignedEnterKeyWindowCommand = new ActionCommand(ShowSignedEnterKeyWindow);
        ShowUnsignedEnterKeyWindowCommand = new ActionCommand(ShowUnsignedEnterKeyWindow);
        ShowRegistrationWindowCommand = new ActionCommand(ShowRegistrationWindow);
        ShowSubscriptionExpiredWindowCommand = new ActionCommand(ShowSubscriptionExpiredWindow);
        ShowPassiveSubscriptionExpiredWindowCommand = new ActionCommand(ShowPassiveSubscriptionExpiredWindow);
        ShowNoNetworkConnectionWindowCommand = new ActionCommand(ShowNoNetworkConnectionWindow);
        ShowOfflineActivationKeyInputWindowCommand = new ActionCommand(ShowOfflineActivationKeyInputWindow);
        ShowWaitingForSignInWindowCommand = new ActionCommand(ShowWaitingForSignInWindow);
        ShowLeaseExpiredWindowCommand = new ActionCommand(ShowLeaseExpiredWindow);
        ShowLicenseRetryWindowCommand = new ActionCommand(ShowLicenseRetryWindow);
        ShowWaitingForLicenseWindowCommand = new ActionCommand(ShowWaitingForLicenseWindow);
        ShowLicenseVersionTooLowErrorCommand  = new ActionCommand(ShowLicenseVersionTooLowError);
        ShowLicenseMetadataUnsupportedErrorCommand =new ActionCommand(ShowLicenseMetadataUnsupportedError);
        ShowLicenseSoftLimitReachedErrorCommand = new ActionCommand(ShowLicenseSoftLimitReachedError);
        ShowLicenseSoftLimitExceededErrorCommand = new ActionCommand(ShowLicenseSoftLimitExceededError);
        ShowLicenseHardLimitReachedErrorCommand = new ActionCommand(ShowLicenseHardLimitReachedError);
        ShowLicenseDisabledCommand = new ActionCommand(ShowLicenseDisabledError);
        ShowLicenseUnlockFailedErrorCommand = new ActionCommand(ShowLicenseUnlockFailedError);
        ShowLicenseHostUnreachableErrorWithKeyCommand = new ActionCommand(ShowLicenseHostUnreachableErrorWithKey);
        ShowLicenseHostUnreachableErrorWithAccountCommand = new ActionCommand(ShowLicenseHostUnreachableErrorWithAccount);
        ShowLicenseInvalidSystemClockErrorCommand = new ActionCommand(ShowLicenseInvalidSystemClockError);
        ShowLicenseRequestFailedErrorCommand  = new ActionCommand(ShowLicenseRequestFailedError);
        ShowLicenseDefaultErrorCommand = new ActionCommand(ShowLicenseDefaultError);
    }

    /// <summary>
    /// Opens one IdentityWindow in the given state and returns after it has been shown and shut
    /// down. isSignedIn defaults to false, and only the signed enter-key command passes true.
    /// </summary>
    private void ShowWindow(WindowEnum window, bool isSignedIn = false)
    {
        // Every debug window shows the same display name and email, taken from fixed strings
        // marked with NeverTranslate, instead of data from a real account.
        var user = new User()
        {
            DisplayName = NeverTranslateClass.NeverTranslate("{UserName}"),
            EmailAddress = NeverTranslateClass.NeverTranslate("{EmailAddress}"),
        };

        var identityProvider = new UserProfile
        {
            User = user
        };

        // A new ContentProvider is built for each window from the injected URL gate, resource
        // resolver and environment manager, wrapped around the profile created just above.
        var contentProvider = new ContentProvider(_urlLauncherGate, identityProvider, _identityResourcesResolver, _serverEnvironmentManager);

        // Converts the requested WindowEnum into the view state the identity UI renders, so the
        // window opens directly on that screen.
        var viewState = ViewStateController.WindowEnumToLicensingUIViewStates(window);

        // The 'as' cast yields null when the resolver does not implement IButtonLabelsProvider,
        // and that null is then passed to IdentityViewModel unchanged.
        var buttonResources = _identityResourcesResolver as IButtonLabelsProvider;

        var purchaseViewModel = new PurchaseViewModel
        {
            IsExtendedTrial = false,
        };

        // Language is the current UI culture's three-letter Windows name, for example ENU for
        // en-US. ub builds each brush from only the R, G and B values through Color.FromRgb, which
        // sets alpha to 255. So a color of A=128, R=10, G=20, B=30 becomes a fully opaque brush.
        // The icon is loaded from a pack URI that points to a resource in the WPFElementsRes
        // assembly.
        var productViewModel = new ProductViewModel
        {
            Language = System.Threading.Thread.CurrentThread.CurrentUICulture.ThreeLetterWindowsLanguageName,
            Name = "Camtasia Editor",
            Colors = new ProductViewModel.ProductColors
            {
                TextColor = ub(_identityColorProvider.TextColor),
                LinkColorOverride = ub(_identityColorProvider.CamtasiaDarkColor),
                AccountDropdownCornerColorBrush = ub(_identityColorProvider.CamtasiaDarkColor)
            },
            Icon = new System.Windows.Media.Imaging.BitmapImage(new Uri(NeverTranslateClass.NeverTranslate(@"pack://application:,,,/WPFElementsRes;component/Images/Camtasia-icon.png")))
        };

        // The four trailing constructor arguments are passed as null. SignedIn and
        // CurrentViewState decide what the window shows. PurchaseVm always reports a non-extended
        // trial.
        var identityViewModel = new IdentityViewModel(contentProvider, buttonResources, null, null, null, null)
        {
            SignedIn = isSignedIn,
            CurrentViewState = viewState,
            PurchaseVm = purchaseViewModel,
            ProductVm = productViewModel,
        };

        var identityWindow = new IdentityWindow { ViewModel = identityViewModel };
        identityWindow.ShowModal();
        // Shutdown is called only after ShowModal returns, which ties the window's teardown to the
        // end of its display.
        identityWindow.Shutdown();
    }

    private void ShowWelcomeWindow() => ShowWindow(WindowEnum.Welcome);
    public ICommand ShowWelcomeWindowCommand { get; }

    private void ShowSignedInWelcomeWindow() => ShowWindow(WindowEnum.WelcomeRegA);
    public ICommand ShowSignedInWelcomeWindowCommand { get; }

    /// <summary>
    /// This is the only caller that passes true for isSignedIn. The unsigned variant below opens
    /// the same EnterKey state with the default false.
    /// </summary>
    private void ShowSignedEnterKeyWindow() => ShowWindow(WindowEnum.EnterKey, true);
    public ICommand ShowSignedEnterKeyWindowCommand { get; }

    private void ShowUnsignedEnterKeyWindow() => ShowWindow(WindowEnum.EnterKey);
    public ICommand ShowUnsignedEnterKeyWindowCommand { get; }

    private void ShowRegistrationWindow() => ShowWindow(WindowEnum.Registration);
    public ICommand ShowRegistrationWindowCommand { get; }

    private void ShowSubscriptionExpiredWindow() => ShowWindow(WindowEnum.RegExpired);
    public ICommand ShowSubscriptionExpiredWindowCommand { get; }

    private void ShowPassiveSubscriptionExpiredWindow() => ShowWindow(WindowEnum.RegExpiredPassive);
    public ICommand ShowPassiveSubscriptionExpiredWindowCommand { get; }

    private void ShowNoNetworkConnectionWindow() => ShowWindow(WindowEnum.NoNetwork);
    public ICommand ShowNoNetworkConnectionWindowCommand { get; }

    private void ShowOfflineActivationKeyInputWindow() => ShowWindow(WindowEnum.OfflineActivate);
    public ICommand ShowOfflineActivationKeyInputWindowCommand { get; }

    /// <summary>
    /// The enum values are mapped exactly as they appear, so this command opens RegA and the
    /// waiting-for-license command opens RegC.
    /// </summary>
    private void ShowWaitingForSignInWindow() => ShowWindow(WindowEnum.RegA);
    public ICommand ShowWaitingForSignInWindowCommand { get; }

    private void ShowLeaseExpiredWindow() => ShowWindow(WindowEnum.LeaseExpired);
    public ICommand ShowLeaseExpiredWindowCommand { get; }

    private void ShowLicenseRetryWindow() => ShowWindow(WindowEnum.LicenseRetry);
    public ICommand ShowLicenseRetryWindowCommand { get; }

    private void ShowWaitingForLicenseWindow() => ShowWindow(WindowEnum.RegC);
    public ICommand ShowWaitingForLicenseWindowCommand { get; }

    /// <summary>
    /// Reads _applicationMainWindowWrapper.Window anew on each call and passes it to the handler
    /// with the code. isAccountActivation defaults to false.
    /// </summary>
    private void ShowActivationError(ActivationErrorCode errorCode, bool isAccountActivation = false) => _activationErrorCodeHandler.HandleActivationErrorCode(errorCode, isAccountActivation, _applicationMainWindowWrapper.Window);

    private void ShowLicenseVersionTooLowError() => ShowActivationError(ActivationErrorCode.LicenseVersionTooLow, false);
    public ICommand ShowLicenseVersionTooLowErrorCommand { get; }

    private void ShowLicenseMetadataUnsupportedError() => ShowActivationError(ActivationErrorCode.LicenseMetaDataUnsupported, false);
    public ICommand ShowLicenseMetadataUnsupportedErrorCommand { get; }

    /// <summary>
    /// The soft-limit commands rely on the default false. The result is the same as the explicit
    /// false passed by the other error commands.
    /// </summary>
    private void ShowLicenseSoftLimitReachedError() => ShowActivationError(ActivationErrorCode.SoftLimitReached);
    public ICommand ShowLicenseSoftLimitReachedErrorCommand { get; }

    private void ShowLicenseSoftLimitExceededError() => ShowActivationError(ActivationErrorCode.SoftLimitExceeded);
    public ICommand ShowLicenseSoftLimitExceededErrorCommand { get; }

    private void ShowLicenseHardLimitReachedError() => ShowActivationError(ActivationErrorCode.HardLimitReached, false);
    public ICommand ShowLicenseHardLimitReachedErrorCommand { get; }

    private void ShowLicenseDisabledError() => ShowActivationError(ActivationErrorCode.DisabledLicense, false);
    public ICommand ShowLicenseDisabledCommand { get; }

    private void ShowLicenseUnlockFailedError() => ShowActivationError(ActivationErrorCode.UnlockFailed, false);
    public ICommand ShowLicenseUnlockFailedErrorCommand { get; }

    private void ShowLicenseHostUnreachableErrorWithKey() => ShowActivationError(ActivationErrorCode.HostServerUnreachable, false);
    public ICommand ShowLicenseHostUnreachableErrorWithKeyCommand { get; }

    /// <summary>
    /// This is the only error command that passes true for isAccountActivation. It sends the same
    /// HostServerUnreachable code as the key-based command above, so the two differ only in that
    /// flag.
    /// </summary>
    private void ShowLicenseHostUnreachableErrorWithAccount() => ShowActivationError(ActivationErrorCode.HostServerUnreachable, true);
    public ICommand ShowLicenseHostUnreachableErrorWithAccountCommand { get; }

    private void ShowLicenseInvalidSystemClockError() => ShowActivationError(ActivationErrorCode.InvalidSystemClock, false);
    public ICommand ShowLicenseInvalidSystemClockErrorCommand { get; }

    private void ShowLicenseRequestFailedError() => ShowActivationError(ActivationErrorCode.RequestFailed, false);
    public ICommand ShowLicenseRequestFailedErrorCommand { get; }

    /// <summary>
    /// The "default" error command sends UnhandledServerExceptionDescribed, not a separate default
    /// code.
    /// </summary>
    private void ShowLicenseDefaultError() => ShowActivationError(ActivationErrorCode.UnhandledServerExceptionDescribed, false);
    public ICommand ShowLicenseDefaultErrorCommand { get; }

    // ReSharper disable once InconsistentNaming
    internal static System.Windows.Media.SolidColorBrush ub(in System.Windows.Media.Color color) => new(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
}
