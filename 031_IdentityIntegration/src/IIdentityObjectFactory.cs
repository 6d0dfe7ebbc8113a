/*
 * Factory contract for building the account, trial, unlock, profile and content objects of the
 * identity layer, so each can be swapped in tests or per product. The methods depend on each
 * other's results: CreateAccountController takes the ProductData, UserProfile, ITrialManager,
 * IUserAction, IUnlocker and IContentProvider that the other methods return, so callers build
 * those first. CreateUserProfile needs no input, while CreateUserAction and CreateContentProvider
 * both take a UserProfile.
 */
using Identity.Product.Services;
using static Identity.Product.Services.AccountController;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using System;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles;
using SharedManagedTypes.Logging;
using WPFSharedFiles.Services;

namespace IdentityIntegration
{
	public interface IIdentityObjectFactory
	{
		IAccountController CreateAccountController(ProductData productData, UserProfile userProfile, ITrialManager trialManager, IUserAction userAction, IUnlocker unlocker, IAccountListener accountListener, IContentProvider contentProvider, Func<SignInControl> signInControlProvider, ServerEnum server, IDispatcherService dispatcherService, IApplicationMainWindowWrapper applicationMainWindowWrapper);
		IUserAction CreateUserAction(IIdentityService identityService, UserProfile userProfile, IRegistrationGate registrationGate, IUrlLauncherGate urlLauncherGate);
		ITrialManager CreateTrialManager();
		/// <summary>
		/// Takes the same parameters as CreateProductUnlocker, so one set of gates, trackers and
		/// services can feed both.
		/// </summary>
		IUnlocker CreateUnlocker(IRegistrationGate registrationGate, IConversionAnalyticsEventTracker conversionAnalyticsEventTracker, IIdentityService identityService, IActivationErrorCodeHandler activationErrorCodeHandler, IDispatcherService dispatcherService, IApplicationMainWindowWrapper applicationMainWindowWrapper, IErrorLogger errorLogger);
		IProductUnlocker CreateProductUnlocker(IRegistrationGate registrationGate, IConversionAnalyticsEventTracker conversionAnalyticsEventTracker, IIdentityService identityService, IActivationErrorCodeHandler activationErrorCodeHandler, IDispatcherService dispatcherService, IApplicationMainWindowWrapper applicationMainWindowWrapper, IErrorLogger errorLogger);
		/// <summary>
		/// Needs only the identity service, so it can be built before the profile or controller
		/// exist.
		/// </summary>
		ProductData CreateProductData(IIdentityService identityService);
		UserProfile CreateUserProfile();
		IContentProvider CreateContentProvider(IUrlLauncherGate urlLauncherGate, IRegistrationGate registrationGate, UserProfile userProfile);
	}
}
