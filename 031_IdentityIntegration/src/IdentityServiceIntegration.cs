using System;
using System.Threading.Tasks;
using System.Windows;
using Identity.Product.Services;
using Identity.Product.Services.Model;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using Routines.Utils;
using UI.ViewModel;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Identity;
using WPFSharedFiles;
using SharedManagedTypes.Logging;
using WPFSharedFiles.Services;
using LicenseErrorCode = Identity.Product.UI.LicenseErrorCode;

namespace IdentityIntegration
{
   /// <summary>
   /// The editor's identity service over the shared identity library: it builds the account
   /// engine through the object factory (profile, product data, unlocker, user action, trial
   /// manager, content provider, account controller), hands it the calls, and turns the engine's
   /// notifications into the service's events. The licence itself is decided by the registration
   /// gate through the unlocker.
   /// </summary>
   public class IdentityServiceIntegration : IIdentityService, IAccountListener
   {
      private readonly IRegistrationGate _registrationGate;
      private readonly UserProfile _userProfile;
      private readonly ProductData _productData;
      private readonly IUnlocker _unlocker;
      private readonly IUserAction _userAction;
      private readonly AccountController _accountController;

      public event EventHandler<SignedInEventArgs> SignedIn;
      public event EventHandler SignedOut;
      public event EventHandler SignInAuthenticationCompleted;
      public event EventHandler SignInRefreshed;

      public IdentityServiceIntegration(IIdentityObjectFactory identityObjectFactory, IRegistrationGate registrationGate, IUrlLauncherGate urlLauncherGate, IConversionAnalyticsEventTracker conversionAnalyticsEventTracker, IActivationErrorCodeHandler activationErrorCodeHandler, IDispatcherService dispatcherService, IApplicationMainWindowWrapper applicationMainWindowWrapper, IErrorLogger errorLogger)
      {
         if (identityObjectFactory == null) throw new ArgumentNullException(nameof(identityObjectFactory));
         _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));

         _userProfile = identityObjectFactory.CreateUserProfile();
         _productData = identityObjectFactory.CreateProductData(this);
         _unlocker = identityObjectFactory.CreateUnlocker(registrationGate, conversionAnalyticsEventTracker, this, activationErrorCodeHandler, dispatcherService, applicationMainWindowWrapper, errorLogger);
         _userAction = identityObjectFactory.CreateUserAction(this, _userProfile, registrationGate, urlLauncherGate);
         var contentProvider = identityObjectFactory.CreateContentProvider(urlLauncherGate, registrationGate, _userProfile);
         _accountController = (AccountController)identityObjectFactory.CreateAccountController(_productData, _userProfile, identityObjectFactory.CreateTrialManager(), _userAction, _unlocker, this, contentProvider,
            () => new SignInControl(), Identity.Product.Services.Impl.Settings.Server, dispatcherService, applicationMainWindowWrapper);
      }

      /// <summary>
      /// The identity UI's licence error for a gate result: success and warnings are no error;
      /// an unreachable host is a failed connection; an expired licence is an expired
      /// subscription; an unreachable policies service is an unreachable token issuer; the other
      /// failures of a refresh are a failed refresh call.
      /// </summary>
      public static LicenseErrorCode ToIdentityLicenseErrorCode(ActivationErrorCode errorCode)
      {
         switch (errorCode)
         {
            case ActivationErrorCode.HostUnreachable:
               return LicenseErrorCode.NetworkConnectionFailed;
            case ActivationErrorCode.LicenseExpired:
               return LicenseErrorCode.SubscriptionExpired;
            case ActivationErrorCode.LicensePoliciesServiceFailure:
               return LicenseErrorCode.TokenIssuerUnreachable;
            case ActivationErrorCode.InternalError:
            case ActivationErrorCode.UnlockFailed:
            case ActivationErrorCode.TrustedTimeFailure:
            case ActivationErrorCode.UnhandledServerExceptionDescribed:
               return LicenseErrorCode.RefreshCallFailed;
            default:
               return LicenseErrorCode.None;
         }
      }

      public bool IsSignInEnabled() => true;

      public bool IsSignedIn() => _accountController.IsSignedIn();

      public void SignIn() => _accountController.SignInToAccountAsync();

      /// <summary>
      /// A sign-out the user asks for also signs out of the browser; any other is forced.
      /// </summary>
      public void SignOut(bool userInitiated) => _accountController.SignOutOfAccount(userInitiated, !userInitiated);

      public Task CompleteAuthenticationAsync(string authCode) => _accountController.CompleteAuthenticationAsync(authCode);

      /// <summary>
      /// A signed-in account activates the licence at startup through the unlocker's startup
      /// call (the gate's startup flag, a seat limit kept); another unlocker goes through the engine.
      /// </summary>
      public void ActivateWithAccountOnStartup()
      {
         if (!IsSignedIn())
         {
            return;
         }
         if (_unlocker is NalpeironUnlocker nalpeironUnlocker)
         {
            nalpeironUnlocker.ActivateOnStartup(GetObsaDexId(), GetAccessToken());
         }
         else
         {
            _accountController.Activate();
         }
      }

      public void RefreshSignInControl() => SignInRefreshed?.Invoke(this, EventArgs.Empty);

      /// <summary>
      /// Reads the licence state from the gate into the profile that the identity UI shows.
      /// </summary>
      public void RefreshUserProfile()
      {
         _userProfile.IsRegistered = _registrationGate.IsRegistrationValid();
         _userProfile.LicenseError = _unlocker.LicenseError();
         _userProfile.StartupRefreshErrorCode = _unlocker.StartupRefreshResultError();
      }

      /// <summary>
      /// The signed-in profile is cached in the identity cache's folders (written to the first, read
      /// from the first holding one): restored at the start, its sign-in then refreshed, and cached
      /// again when the editor closes (the engine's CacheUserProfile).
      /// </summary>
      public void RestoreUserProfileFromCache(IIdentityCache identityCache)
      {
         foreach (var folder in identityCache.GetCacheFolders())
         {
            _productData.ProfileCacheFolders.Add(folder);
         }
         _accountController.RestoreUserProfileFromCache();
         if (IsSignedIn())
         {
            _accountController.RefreshSignInAsync();
         }
      }

      public void CacheUserProfile() => _accountController.CacheUserProfile();

      public void ExpireAccessToken() => _userProfile.Token.ExpiresIn = 0;

      public SecureCredential GetAccessToken() => _accountController.GetToken(AccountController.TokenEnum.Access);

      public string GetObsaDexId() => _userProfile.Token.ObsaDexId;

      public string GetEmailAddress() => _userProfile.User.EmailAddress;

      public string GetFullName() => _userProfile.User.DisplayName;

      public string GetProfilePictureUrl() => _userProfile.User.ProfilePictureUrl;

      public string GetSignedInAs() => IsSignedIn() ? GetEmailAddress() : string.Empty;

      public int GetTrialDaysLeft() => _userProfile.TrialDaysLeft;

      /// <summary>
      /// The identity window while it is open, else null (callers fall back to their own owner).
      /// </summary>
      public Window GetIdentityWindow() => _accountController.GetIdentityWindow() as Window;

      /// <summary>
      /// The identity window that the profile calls for at startup, if any (the trial welcome for
      /// a new user).
      /// </summary>
      public void ShowIdentityWindowAtStartUp() => _accountController.ShowIdentityWindowAtStartUp();

      public void Purchase() => _userAction.Purchase();

      public void ShowEnterKeyDialog() => _accountController.ShowWindow(WindowEnum.EnterKey);

      public void OnStartedSignIn()
      {
      }

      public void OnSignInAuthenticated() => SignInAuthenticationCompleted?.Invoke(this, EventArgs.Empty);

      public void OnSignedIn() => SignedIn?.Invoke(this, new SignedInEventArgs(GetEmailAddress()));

      public void OnSignedOut() => SignedOut?.Invoke(this, EventArgs.Empty);

      public void OnForcedSignedOut(string emailAddress) => SignedOut?.Invoke(this, EventArgs.Empty);

      public bool CanSignOut() => true;

      public void OnSignInCanceled()
      {
      }

      public void OnSignInError(string message)
      {
      }

      public void OnSignInRefused()
      {
      }

      public void OnSurveysReceived()
      {
      }

      public void OnScopeMismatch(bool clientMismatch, bool cachedMismatch)
      {
      }

      public void OnStartedTrial()
      {
      }
   }
}
