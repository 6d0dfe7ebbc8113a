/*
 * Bridges the identity UI's unlock and activation requests to the registration gate. Most entry
 * points call the gate, store the returned ActivationErrorCode in _errorCode, often pass it to the
 * activation error-code handler through the dispatcher, and then ask the identity service to
 * refresh the user profile. LicenseError and StartupRefreshResultError later translate the stored
 * codes, so they report whatever the most recent call left behind. Offline activation takes two
 * steps: UnlockThreadSafe or ActivateOffline stores a key, then the certificate dialog returns a
 * pasted certificate that is sent to the gate with that key. ProductAction forwards user actions
 * to the gate or the URL launcher, and SecureCredentialHelper turns a SecureCredential into a
 * plain string.
 */
using Identity.Product.UI;
using Identity.Product.UI.Impl;
using Identity.Product.UI.Interfaces;
using IdentityIntegration.ViewModels;
using InteropDependencies.Registration;
using Routines.Utils;
using NeverTranslateNS;
using System;
using System.Windows;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Identity;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;
using SharedManagedTypes.Logging;
using WPFSharedFiles.Services;
using UI.Constants;
using InteropDependencies.ExternalWebAccess;
using IdentityIntegration.UI;
using WPFCommonFiles.Interfaces;
using System.Threading.Tasks;

namespace IdentityIntegration
{
	/// <summary>
	/// This is the connection between the shared identity library and our unlock framework.
	/// </summary>
	/// <seealso cref="UnlockContext"/>
	public class NalpeironUnlocker : IUnlocker, IProductUnlocker
	{
		private readonly IRegistrationGate _registrationGate;
		private readonly IConversionAnalyticsEventTracker _conversionAnalyticsEventTracker;
		private readonly IIdentityService _identityService;
		private readonly IActivationErrorCodeHandler _activationErrorCodeHandler;
		private readonly IDispatcherService _dispatcherService;
		private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
		private readonly IErrorLogger _errorLogger;
		/// <summary>
		/// Last result from a gate call. Unlock, Activate and ActivateOnStartup count non-negative
		/// values as success, and LicenseError reports whatever value is stored here.
		/// </summary>
		private ActivationErrorCode _errorCode;
		/// <summary>
		/// The gate's startup refresh result, read in the constructor and again after
		/// ActivateOnStartup; only StartupRefreshResultError reads it.
		/// </summary>
		private ActivationErrorCode _startupRefreshResult;
		/// <summary>
		/// Owner window for error handling and the offline dialog. UpdateParentWindow resolves it
		/// again before each round of error-code handling.
		/// </summary>
		private Window _parentWindow;
		/// <summary>
		/// Last key passed to UnlockThreadSafe or ActivateOffline. ActivateOfflineWithCertificate
		/// reuses it for the offline unlock.
		/// </summary>
		private string _key = string.Empty;

		public NalpeironUnlocker(IRegistrationGate registrationGate, IConversionAnalyticsEventTracker conversionAnalyticsEventTracker, IIdentityService identityService, IActivationErrorCodeHandler activationErrorCodeHandler, IDispatcherService dispatcherService, IApplicationMainWindowWrapper applicationMainWindowWrapper, IErrorLogger errorLogger)
        {
			_registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
			_conversionAnalyticsEventTracker = conversionAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(conversionAnalyticsEventTracker));
			_identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
			_activationErrorCodeHandler = activationErrorCodeHandler ?? throw new ArgumentNullException(nameof(activationErrorCodeHandler));
			_dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
			_applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
			_errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));

			// Seeds both codes from the gate so that LicenseError and StartupRefreshResultError
			// return values before any unlock call is made.
			_errorCode = _registrationGate.GetLicenseInfo().ErrorCode;
			_startupRefreshResult = _registrationGate.StartupRefreshResult();
			// Default presenter for the offline activation dialog. ShowOfflineActivationDialog is
			// settable, and ActivateOfflineWithCertificate calls whatever presenter was assigned
			// last.
			ShowOfflineActivationDialog = (activationCertificateRequest, windowOwner) =>
			{
				var content = new OfflineActivationDialogContent(activationCertificateRequest);
				// An owner that is not loaded is dropped, so the dialog content falls back to the
				// application's main window as its owner.
				if (windowOwner != null && !windowOwner.IsLoaded) windowOwner = null;
				content.SetParentWindow(windowOwner);
				return content.ShowDialog();
			};

			// Lets the error-code handler start the certificate-based offline flow, which runs
			// with the key and parent window stored in this instance.
			_activationErrorCodeHandler.ActivateOfflineWithCertificateCalled += (_, __) => ActivateOfflineWithCertificate();
		}

		public bool Unlock(string key, Window owner)
		{
			_errorLogger.LogVerbose(NeverTranslateClass.NeverTranslate(nameof(Unlock)));
			UpdateParentWindow(owner);
			// Calls from here always use UnlockContext.Trial. The gate therefore gets false as its
			// second argument, and a valid key fires the conversion analytics event.
			return UnlockThreadSafe(key, UnlockContext.Trial);
		}

		public bool Activate(string obsadexId, SecureCredential accessToken)
		{
			_errorLogger.LogVerbose(NeverTranslateClass.NeverTranslate(nameof(Activate)));
			// A null token becomes an empty string, and that string is still sent to the gate.
			string accessTokenString = SecureCredentialHelper.GetCredentialAsString(accessToken);
			_errorCode = _registrationGate.UnlockWithAccount(accessTokenString, obsadexId, false);
			_errorLogger.LogInformation(NeverTranslateClass.NeverTranslate($"UnlockWithAccount error code: {_errorCode}"));

			// The true flag tells the error handler that this is an account activation.
			HandleErrorCodeOnMainThread(true);
			_identityService.RefreshUserProfile();
			return (int)_errorCode >= 0;
		}

		public bool ActivateOnStartup(string obsadexId, SecureCredential accessToken)
		{
			_errorLogger.LogVerbose(NeverTranslateClass.NeverTranslate(nameof(ActivateOnStartup)));
			// The current code is captured before UnlockWithAccount runs, because the seat-limit
			// check below needs the state from before this attempt.
			ActivationErrorCode currentActivationErrorCode = _registrationGate.GetActivationErrorCode();
			_errorLogger.LogInformation(NeverTranslateClass.NeverTranslate($"Current activation error code: {currentActivationErrorCode}"));

			string accessTokenString = SecureCredentialHelper.GetCredentialAsString(accessToken);
			_errorCode = _registrationGate.UnlockWithAccount(accessTokenString, obsadexId, true);
			// The startup refresh result is read again after the account unlock so that
			// StartupRefreshResultError reflects this attempt.
			_startupRefreshResult = _registrationGate.StartupRefreshResult();
			_errorLogger.LogInformation(NeverTranslateClass.NeverTranslate($"UnlockWithAccount error code: {_errorCode}"));

			const ActivationErrorCode seatLimitReached = ActivationErrorCode.ErrExceededSeatLimit;

			// A seat-limit state from before the attempt takes priority over a new failure. If the
			// gate reported ErrExceededSeatLimit and UnlockWithAccount returns any negative code,
			// _errorCode becomes ErrExceededSeatLimit and LicenseError reports the seat limit. A
			// non-negative result is kept unchanged.
			if (currentActivationErrorCode == seatLimitReached && (int)_errorCode < 0)
			{
				_errorCode = currentActivationErrorCode;
			}

			// Unlike Activate, this path runs no error-code handler; only the profile refresh and
			// the return value report the outcome.
			_identityService.RefreshUserProfile();
			return (int)_errorCode >= 0;
		}

		public Task<bool> RefreshLicenseAsync()
		{
			_errorLogger.LogVerbose(NeverTranslateClass.NeverTranslate(nameof(RefreshLicenseAsync)));
			// Runs synchronously and wraps the outcome in a completed task. Success here means
			// exactly ErrORSuccess, which is stricter than the non-negative test used by the
			// unlock methods.
			_errorCode = _registrationGate.RefreshLicense();
			_errorLogger.LogInformation(NeverTranslateClass.NeverTranslate($"RefreshLicense error code: {_errorCode}"));

			_identityService.RefreshUserProfile();
			return Task.FromResult(_errorCode == ActivationErrorCode.ErrORSuccess);
		}

		public bool UnlockThreadSafe(string key, UnlockContext unlockContext)
		{
			_errorLogger.LogVerbose(NeverTranslateClass.NeverTranslate(nameof(UnlockThreadSafe)));
			// The key is stored before it is validated, so a blank key also replaces the key that
			// ActivateOfflineWithCertificate would use.
			_key = key;
			if (string.IsNullOrWhiteSpace(_key))
			{
				_errorLogger.LogWarning(NeverTranslateClass.NeverTranslate("Key is null or empty"));
				return false;
			}

			// The gate's second argument is true for every context except Trial.
			_errorCode = _registrationGate.Unlock(_key, unlockContext != UnlockContext.Trial);
			HandleErrorCodeOnMainThread(false);

			bool isSucceeded = (int)_errorCode >= 0;
			// Only successful unlocks in the Trial or UpgradeTrial context are reported to
			// conversion analytics.
			if (unlockContext == UnlockContext.Trial || unlockContext == UnlockContext.UpgradeTrial)
            {
				if (isSucceeded)
                {
					_conversionAnalyticsEventTracker.EnteredAValidKey();
                }
            }

			_identityService.RefreshUserProfile();

			return isSucceeded;
		}

		private void UpdateParentWindow(Window parentWindow)
		{
			// Fallback chain: a null or hidden window is replaced by the identity window. If that
			// is also null or hidden, the main application window is used, whether or not it is
			// visible.
			if (parentWindow == null || !parentWindow.IsVisible) parentWindow = _identityService.GetIdentityWindow();
			if (parentWindow == null || !parentWindow.IsVisible) parentWindow = _applicationMainWindowWrapper.Window;
			_parentWindow = parentWindow;
		}

		private void HandleErrorCodeOnMainThread(bool isAccountActivation)
		{
			// Passing null resolves the owner again from the fallback chain, so the handler gets
			// the identity window or the main window as they are at handling time.
			UpdateParentWindow(null);
			_errorLogger.LogInformation(NeverTranslateClass.NeverTranslate($"Handle error code: {_errorCode}"));

			// WPF windows belong to the thread that created them, and the handler receives
			// _parentWindow, so the call is routed through the dispatcher service.
			void action() => _activationErrorCodeHandler.HandleActivationErrorCode(_errorCode, isAccountActivation, _parentWindow);
			_dispatcherService.Invoke(action);

			// After the handler has run, an ErrSeatLimit result returns the license seat to the
			// server.
			if (_errorCode == ActivationErrorCode.ErrSeatLimit)
			{
				_registrationGate.ReturnLicenseSeatToServer();
			}
		}

		public Func<string, Window, OfflineActivationDialogResult> ShowOfflineActivationDialog { get; set; }

		private void ActivateOfflineWithCertificate()
		{
			_errorLogger.LogVerbose(NeverTranslateClass.NeverTranslate(nameof(ActivateOfflineWithCertificate)));
			string activationCertificateRequest = string.Empty;
			// The gate fills in the certificate request through the ref argument.
			_registrationGate.GetActivationCertificateRequest(ref activationCertificateRequest);

			var offlineActivationDialogResult = ShowOfflineActivationDialog(activationCertificateRequest, _parentWindow);

			// Only a confirmed dialog unlocks, using the stored _key and the pasted certificate;
			// cancelling leaves _errorCode as it was.
			if (offlineActivationDialogResult.DialogResult)
			{
				_errorCode = (ActivationErrorCode)_registrationGate.UnlockOffline(_key, offlineActivationDialogResult.LicenseCertificateFromWeb);
				HandleErrorCodeOnMainThread(false);
			}
		}

		public void ActivateOffline(string key)
		{
			_errorLogger.LogVerbose(NeverTranslateClass.NeverTranslate(nameof(ActivateOffline)));
			_key = key;
			// A blank key logs a warning and returns without calling the gate or the error
			// handler.
			if (string.IsNullOrWhiteSpace(key))
			{
				_errorLogger.LogWarning(NeverTranslateClass.NeverTranslate("Key is null or empty"));
				return;
			}

			// The online unlock is tried first with false as the second argument. Only
			// ErrInvalidArgument stops the flow and runs the shared error handling; any other
			// result, including success, goes on to the certificate dialog.
			var result = _registrationGate.Unlock(key, false);
			if (result == ActivationErrorCode.ErrInvalidArgument)
			{
				HandleErrorCodeOnMainThread(false);
				return;
			}

			ActivateOfflineWithCertificate();
		}

		public void DeactivateUser()
		{
			_errorLogger.LogVerbose(NeverTranslateClass.NeverTranslate(nameof(DeactivateUser)));
			// Missing license info yields a null activation type, so nothing happens; only Volume
			// activations return their seat.
			ActivationType? activationType = _registrationGate.GetLicenseInfo()?.ActivationType;

			if (activationType == ActivationType.Volume)
			{
				if (_registrationGate.ReturnLicenseSeatToServer())
				{
					_errorLogger.LogInformation(NeverTranslateClass.NeverTranslate("License seat returned"));
					// Setting this code makes LicenseError report it after a successful seat
					// return; a failed return leaves _errorCode unchanged.
					_errorCode = ActivationErrorCode.ErrLicenseysValidated;
				}
				else
				{
					_errorLogger.LogWarning(NeverTranslateClass.NeverTranslate("Failed to return license seat"));
				}
			}
		}

		public Identity.Product.UI.LicenseErrorCode LicenseError()
		{
			// Translates the last stored code, so the answer depends on which unlock, activation,
			// refresh or deactivation call ran most recently.
			return IdentityServiceIntegration.ToIdentityLicenseErrorCode(_errorCode);
		}

		public Task<bool> VerifyConnectionAsync()
        {
			// A synchronous check wrapped in a completed task; only ErrORSuccess counts as
			// connected.
			return Task.FromResult(_registrationGate.VerifyConnection() == ActivationErrorCode.ErrORSuccess);
		}

		public Identity.Product.UI.LicenseErrorCode StartupRefreshResultError()
		{
			return IdentityServiceIntegration.ToIdentityLicenseErrorCode(_startupRefreshResult);
		}
	}

	/// <summary>
	/// Maps identity UI actions either to the registration gate (purchase and ask-me-later) or to
	/// URL launch targets. Members with empty bodies do nothing, and UpdateLicenseInfo returns
	/// null.
	/// </summary>
	public class ProductAction : IUserAction
	{
		private readonly IIdentityService _identity;
		private readonly IRegistrationGate _registrationGate;
		private readonly IUrlLauncherGate _urlLauncherGate;

		public ProductAction(IIdentityService identityService, IRegistrationGate registrationGate, IUrlLauncherGate urlLauncherGate)
		{
			_identity = identityService ?? throw new ArgumentNullException(nameof(identityService));
			_registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
			_urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
		}

		public void Purchase()
		{
			_registrationGate.Purchase();
		}

		public void RenewSubscription()
		{
			_urlLauncherGate.LaunchTarget(RedirectConstants.RenewSubscriptionTarget);
		}

		public void ShowMyAccount()
		{
			_urlLauncherGate.LaunchMyAccount();
		}

		public void LearnWhereToFindYourSoftwareKey()
		{
			_urlLauncherGate.LaunchTarget(RedirectConstants.LearnWhereToFindYourSoftwareKeyTarget);
		}

		public void Tutorial()
		{
			_urlLauncherGate.LaunchTarget(RedirectConstants.GetMoreOutOfYourTrialTutorialTarget);
		}

		public void NeedHelp()
		{
			_urlLauncherGate.LaunchTarget(RedirectConstants.TscLicenseKeyHelpTarget);
		}

		public void LeaseExpiredNeedHelp()
		{
			_urlLauncherGate.LaunchTarget(RedirectConstants.LeaseExpiredHelpTarget);
		}

		public void AccountHelp()
		{
			_urlLauncherGate.LaunchSupport();
		}

		public void CheckForUpdates()
		{
		}

		public void TrialDialogContinueTrialChosen()
		{ 
		}

		public void TrialDialogEnterKeyChosen()
		{
		}
		
		public void AskMeLater()
		{
			_registrationGate.AskMeLater();
		}

		/// <summary>
		/// Launches whatever redirect target the caller passes, unlike the fixed-target members
		/// above.
		/// </summary>
		public void LaunchTarget(string redirectTarget)
		{
			_urlLauncherGate.LaunchTarget(redirectTarget);
		}

		public SimpleLicenseInfo UpdateLicenseInfo()
		{
			return null;
		}

		public void ShowLicenseDetails()
		{
		}

		public void SubscriptionExpiredLearnMore()
		{
		}
	}

	public static class SecureCredentialHelper
	{
		/// <summary>
		/// A null token yields an empty string. The decrypted char buffer is cleared once the
		/// string has been built from it.
		/// </summary>
		public static string GetCredentialAsString(SecureCredential token)
		{
			if (token == null) return string.Empty;

			char[] decryptedCredentialCharArray = token.GetDecryptedCredential();
			string tokenString = new string(decryptedCredentialCharArray);
			SecureCredential.ClearDecryptedCredential(decryptedCredentialCharArray);
			return tokenString;
		}
	}
}
