/*
 * Chooses which licensing window to show at startup and after sign-in, based on the user profile
 * and product data. License errors are checked first, then registration, account and sign-in
 * state, then trial progress. NextViewBasedOnUserProfile runs that chain and converts the
 * resulting WindowEnum to the UI's view state through the static mapping, which rejects Account.
 * Both dependencies are required and fixed at construction.
 */
using System;
using Identity.Product.Services.Impl.Activation;
using Identity.Product.Services.Model;
using Identity.Product.UI;
using Identity.Product.UI.Interfaces;
using NeverTranslateNS;
using ObsaDex.Logging;
using UI.Interfaces;
using UI.ViewModel;

namespace Identity.Product.Services.Impl;

public class ViewStateController : IViewStateController
{
	private readonly UserProfile _profile;

	private readonly ProductData _productData;

	/// <summary>
	/// Translates one to one from window kind to view state; Account and any value not listed throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static LicensingUIViewStates.ViewState WindowEnumToLicensingUIViewStates(WindowEnum windowEnum)
	{
		LicensingUIViewStates.ViewState result;
		switch (windowEnum)
		{
		case WindowEnum.Registration:
			result = LicensingUIViewStates.ViewState.RegistrationWindow;
			break;
		case WindowEnum.SoftwareKey:
			result = LicensingUIViewStates.ViewState.SoftwareKey;
			break;
		case WindowEnum.TrialReminder:
			result = LicensingUIViewStates.ViewState.TrialReminderWindow;
			break;
		case WindowEnum.TrialWelcome:
			result = LicensingUIViewStates.ViewState.TrialWelcomeWindow;
			break;
		case WindowEnum.WaitingForSignInWindow:
			result = LicensingUIViewStates.ViewState.WaitingForSignInWindow;
			break;
		case WindowEnum.SignedInWelcome:
			result = LicensingUIViewStates.ViewState.SignedInWelcomeWindow;
			break;
		case WindowEnum.TrialEnded:
			result = LicensingUIViewStates.ViewState.TrialEnded;
			break;
		case WindowEnum.TrialExpired:
			result = LicensingUIViewStates.ViewState.TrialExpiredWindow;
			break;
		case WindowEnum.WaitingForLicense:
			result = LicensingUIViewStates.ViewState.WaitingForLicense;
			break;
		case WindowEnum.LicenseRetry:
			result = LicensingUIViewStates.ViewState.LicenseRetry;
			break;
		case WindowEnum.LeaseExpired:
			result = LicensingUIViewStates.ViewState.LeaseExpired;
			break;
		case WindowEnum.LeaseExpiredNoInternet:
			result = LicensingUIViewStates.ViewState.LeaseExpiredNoInternet;
			break;
		case WindowEnum.SubscriptionExpired:
			result = LicensingUIViewStates.ViewState.SubscriptionExpired;
			break;
		case WindowEnum.SubscriptionExpiredPassive:
			result = LicensingUIViewStates.ViewState.SubscriptionExpiredPassive;
			break;
		case WindowEnum.OfflineActivationKeyInput:
			result = LicensingUIViewStates.ViewState.OfflineActivationKeyInput;
			break;
		case WindowEnum.TokenIssuerUnreachable:
			result = LicensingUIViewStates.ViewState.TokenIssuerUnreachable;
			break;
		case WindowEnum.None:
			result = LicensingUIViewStates.ViewState.None;
			break;
		case WindowEnum.Account:
			throw new ArgumentOutOfRangeException("windowEnum");
		default:
			throw new ArgumentOutOfRangeException("windowEnum");
		}
		return result;
	}

	public ViewStateController(UserProfile profile, ProductData productData)
	{
		_profile = profile ?? throw new ArgumentNullException("profile");
		_productData = productData ?? throw new ArgumentNullException("productData");
	}

	public WindowEnum StartUpWindowType()
	{
		// License problems take priority, so a registered user with an expired subscription still
		// gets a license window.
		WindowEnum windowEnum = LicenseStateWindowType();
		if (windowEnum != WindowEnum.None)
		{
			return windowEnum;
		}
		if (_profile.IsRegistered)
		{
			return WindowEnum.None;
		}
		bool hasAccount = _profile.HasAccount;
		bool isSignedIn = _profile.IsSignedIn;
		bool trialExpired = _profile.TrialExpired;
		bool isUnlimitedTrial = _productData.IsUnlimitedTrial;
		// For example, a signed-out user who has an account and an unexpired trial sees
		// TrialWelcome only when the product has an unlimited trial; otherwise the flow continues
		// to the trial checks.
		if (!hasAccount || (!isSignedIn && (trialExpired || isUnlimitedTrial)))
		{
			Log.Info(NeverTranslateClass.NeverTranslate($"hasAccount: {hasAccount}; isSignedIn {isSignedIn}; trialExpired: {trialExpired}; isUnlimitedTrial: {isUnlimitedTrial}"));
			return WindowEnum.TrialWelcome;
		}
		if (!_profile.TrialIsStarted)
		{
			return WindowEnum.SignedInWelcome;
		}
		if (_productData.IsUnlimitedTrial)
		{
			return WindowEnum.None;
		}
		if (_profile.TrialExpired)
		{
			TrialExtendedEnum trialExtended = _profile.TrialExtended;
			// The unsigned subtraction is true only for underlying values 1 and 2: value 0 wraps
			// to 4294967295 and value 3 gives 2, both above 1, so those cases show TrialExpired
			// instead of TrialEnded.
			bool flag = (uint)(trialExtended - 1) <= 1u;
			return flag ? WindowEnum.TrialEnded : WindowEnum.TrialExpired;
		}
		return WindowEnum.TrialReminder;
	}

	public WindowEnum LicenseStateWindowType()
	{
		// Checked before the general SubscriptionExpired case below, which would otherwise catch
		// this combination.
		if (_profile.LicenseError == LicenseErrorCode.SubscriptionExpired && _profile.StartupRefreshErrorCode == LicenseErrorCode.NetworkConnectionFailed)
		{
			return WindowEnum.LeaseExpiredNoInternet;
		}
		LicenseErrorCode licenseError = _profile.LicenseError;
		// True only for error codes with underlying values 2 or 3; a value of 1 wraps to a large
		// unsigned number and fails the test.
		bool flag = (uint)(licenseError - 2) <= 1u;
		if (flag)
		{
			return WindowEnum.LeaseExpired;
		}
		if (_profile.LicenseError == LicenseErrorCode.SubscriptionExpired)
		{
			// Device-based activations get the passive variant, and every other activation type
			// gets the active SubscriptionExpired window.
			if (_profile.License.ActivationType != Identity.Product.Common.Model.ActivationType.DeviceBased)
			{
				return WindowEnum.SubscriptionExpired;
			}
			return WindowEnum.SubscriptionExpiredPassive;
		}
		if (_profile.LicenseError == LicenseErrorCode.TokenIssuerUnreachable)
		{
			return WindowEnum.TokenIssuerUnreachable;
		}
		return WindowEnum.None;
	}

	public LicensingUIViewStates.ViewState NextViewAfterSignIn(LicensingUIViewStates.ViewState initialViewState)
	{
		bool flag;
		// After sign-in from the trial welcome or waiting screens, the profile is evaluated again;
		// the key and trial-ended screens go to SoftwareKey, and all other states end with None.
		if (initialViewState != LicensingUIViewStates.ViewState.TrialWelcomeWindow && initialViewState != LicensingUIViewStates.ViewState.WaitingForSignInWindow)
		{
			flag = false;
		}
		else
		{
			flag = true;
		}
		if (flag)
		{
			return NextViewBasedOnUserProfile();
		}
		if (initialViewState == LicensingUIViewStates.ViewState.SoftwareKey || initialViewState == LicensingUIViewStates.ViewState.TrialExpiredWindow || initialViewState == LicensingUIViewStates.ViewState.TrialEnded)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		if (flag)
		{
			return LicensingUIViewStates.ViewState.SoftwareKey;
		}
		return LicensingUIViewStates.ViewState.None;
	}

	public LicensingUIViewStates.ViewState NextViewBasedOnUserProfile()
	{
		// Each call reads the profile's current properties, so the result follows its state at
		// call time.
		return WindowEnumToLicensingUIViewStates(StartUpWindowType());
	}
}
