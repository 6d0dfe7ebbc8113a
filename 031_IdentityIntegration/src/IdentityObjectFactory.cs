/*
 * Creates the objects the identity sign-in system needs. The user action, trial manager and
 * unlocker are built once and handed back on later calls, while account controllers, product data,
 * user profiles and content providers are new on each call. The resources resolver and server
 * environment manager given to the constructor go into every content provider. The resolver also
 * serves as the account controller's button-label source. Product data carries the OAuth2 client
 * id from the environment and a fixed scope list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using Identity.Product.Services;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI.Controls;
using Identity.Product.UI.Interfaces;
using InteropDependencies.DevStageLive;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Notifications;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using WPFSharedFiles.Extensions;
using SharedManagedTypes.Logging;
using UI.Interfaces;
using WPFSharedFiles.Services;
using IServerEnvironmentManager = WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager;

namespace IdentityIntegration
{
   public class IdentityObjectFactory : IIdentityObjectFactory
   {
      /// <summary>
      /// The environment variable that holds the sign-in client's id (sent as client_id at
      /// sign-in, sign-out and token requests), beside the one that points at the sign-in server.
      /// </summary>
      public const string ClientIdSetting = "ObsaDexIdentityClientId";

      private readonly IIdentityResourcesResolver _identityResourcesResolver;
      private readonly IServerEnvironmentManager _serverEnvironmentManager;
      /// <summary>
      /// These three are created lazily and never reset, so the arguments of the first call that
      /// builds each one decide its dependencies for the factory's lifetime.
      /// </summary>
      private NalpeironUnlocker _unlocker;
      private CamtasiaStarterTrialManager _trialManager;
      private ProductAction _productAction;

      public IdentityObjectFactory(IIdentityResourcesResolver identityResourcesResolver, IServerEnvironmentManager serverEnvironmentManager)
      {
         _identityResourcesResolver = identityResourcesResolver ?? throw new ArgumentNullException(nameof(identityResourcesResolver));
         _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
      }

      public IAccountController CreateAccountController(ProductData productData, UserProfile userProfile, ITrialManager trialManager, IUserAction userAction, IUnlocker unlocker, IAccountListener accountListener, IContentProvider contentProvider, Func<SignInControl> signInControlProvider, AccountController.ServerEnum server, IDispatcherService dispatcherService, IApplicationMainWindowWrapper applicationMainWindowWrapper)
      {
         // Passes a function instead of a handle, so the main window's handle is looked up through
         // the dispatcher each time the controller calls it.
         Func<IntPtr> windowToHandle = () => applicationMainWindowWrapper.ThreadSafeHwnd(dispatcherService);
         // signInControlProvider runs once here, which gives the controller a single control. If
         // the resolver doesn't implement IButtonLabelsProvider, the as-cast passes null.
         return new AccountController(productData, userProfile, trialManager, userAction, unlocker, accountListener, contentProvider, _identityResourcesResolver as IButtonLabelsProvider, signInControlProvider(), null, windowToHandle , null, server);
      }

      public IUserAction CreateUserAction(IIdentityService identityService, UserProfile userProfile, IRegistrationGate registrationGate, IUrlLauncherGate urlLauncherGate)
      {
         if (_productAction is null)
         {
            // Later calls return this same ProductAction even when they pass other services.
            _productAction = new ProductAction(identityService, registrationGate, urlLauncherGate);
         }

         return _productAction;
      }

      public ITrialManager CreateTrialManager()
      {
         if (_trialManager is null)
         {
            _trialManager = new CamtasiaStarterTrialManager();
         }

         return _trialManager;
      }

      public IUnlocker CreateUnlocker(IRegistrationGate registrationGate, IConversionAnalyticsEventTracker conversionAnalyticsEventTracker, IIdentityService identityService, IActivationErrorCodeHandler activationErrorCodeHandler, IDispatcherService dispatcherService, IApplicationMainWindowWrapper applicationMainWindowWrapper, IErrorLogger errorLogger)
      {
         if (_unlocker is null)
         {
            // CreateUnlocker and CreateProductUnlocker share _unlocker, so whichever runs first
            // builds the one instance both return, and the later call's arguments are ignored.
            _unlocker = new NalpeironUnlocker(registrationGate, conversionAnalyticsEventTracker, identityService, activationErrorCodeHandler, dispatcherService, applicationMainWindowWrapper, errorLogger);
         }
         return _unlocker;
      }

      public IProductUnlocker CreateProductUnlocker(IRegistrationGate registrationGate, IConversionAnalyticsEventTracker conversionAnalyticsEventTracker, IIdentityService identityService, IActivationErrorCodeHandler activationErrorCodeHandler, IDispatcherService dispatcherService, IApplicationMainWindowWrapper applicationMainWindowWrapper, IErrorLogger errorLogger)
      {
         if (_unlocker is null)
         {
            _unlocker = new NalpeironUnlocker(registrationGate, conversionAnalyticsEventTracker, identityService, activationErrorCodeHandler, dispatcherService, applicationMainWindowWrapper, errorLogger);
         }

         return _unlocker;
      }

      public ProductData CreateProductData(IIdentityService identityService)
      {
         // GetEnvironmentVariable returns null when the variable is unset, which leaves
         // ClientIdentifier null.
         var credentials = new OAuth2Credentials { ClientIdentifier = Environment.GetEnvironmentVariable(ClientIdSetting) };
         // offline_access is the standard OpenID Connect scope that asks for a refresh token; the
         // others are sent as the permissions the product requests.
         credentials.Scopes.AddRange(new[]
         {
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.default"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.feedback"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.screencast.folder.read"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.screencast.folder.write"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.screencast.media.read"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.screencast.media.write"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.screencast.media.delete"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.screencast.mediaset.read"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.screencast.mediaset.write"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.screencast.mediaset.delete"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.screencast.upload.write"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.screencast.upload.read"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.screencast.user.read"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.entitlements.read"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("offline_access"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.identity.survey.read"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.identity.survey.write"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.multiuserkeys"),
            NeverTranslateNS.NeverTranslateClass.NeverTranslate("tsc.contentcredentials.sign")
         });

         // EnableSignIn is read from the identity service once, at creation, so this ProductData
         // doesn't see a later change.
         return new ProductData
         {
            Credentials = credentials,
            IsUnlimitedTrial = true,
            ShouldShowSubscriptionExpiredFooter = false,
            ProductColors = new ProductData.Colors(),
            EnableSignIn = identityService.IsSignInEnabled()
         };
      }

      public UserProfile CreateUserProfile()
      {
         // Unlike the cached objects, a fresh profile is returned on every call.
         return new UserProfile();
      }

      public IContentProvider CreateContentProvider(IUrlLauncherGate urlLauncherGate, IRegistrationGate registrationGate, UserProfile userProfile)
      {
         // The provider gets the constructor's resolver and environment manager, not anything from
         // the call's arguments.
         return new ContentProvider(urlLauncherGate, userProfile, _identityResourcesResolver, _serverEnvironmentManager);
      }

      public IntPtr WindowToHandleFunc(IDispatcherService dispatcherService, Func<Window> windowFunc)
      {
         // Runs windowFunc through the dispatcher, because WPF windows may be touched only from
         // the thread that owns them. A null window gives IntPtr.Zero, and so does a window whose
         // native handle hasn't been created yet.
         return dispatcherService.Invoke<IntPtr>(() =>
         {
            Window window = windowFunc.Invoke();
            return window is null ? IntPtr.Zero : new WindowInteropHelper(window).Handle;
         });
      }
   }
}
