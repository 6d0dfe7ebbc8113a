/*
 * Supplies the identity UI's screen texts and links. The three screen contents come from the base
 * provider with only their body text replaced from the resources resolver. Each link is built as a
 * Uri, either from a redirect URL the launcher resolves for a named target or from a fixed
 * protocol redirect address. The base is given the user profile, the product name and a packed
 * icon resource.
 */
using System;
using InteropDependencies.DevStageLive;
using InteropDependencies.ExternalWebAccess;
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;
using IServerEnvironmentManager = WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager;

namespace IdentityIntegration
{
   public class ContentProvider : CommonContentProvider
   {
      /// <summary>
      /// A WPF pack URI pointing at the icon inside the resource assembly, handed to the base
      /// constructor.
      /// </summary>
      private const string _camtasiaIconUrl = "pack://application:,,,/WPFElementsRes;component/Images/Camtasia-icon.png";

      private readonly IUrlLauncherGate _urlLauncherGate;
      private readonly IIdentityResourcesResolver _identityResourcesResolver;
      private readonly IServerEnvironmentManager _serverEnvironmentManager;

      public ContentProvider(IUrlLauncherGate urlLauncherGate, UserProfile userProfile, IIdentityResourcesResolver identityResourcesResolver, IServerEnvironmentManager serverEnvironmentManager) : base(userProfile, UI.Constants.Product_Name, _camtasiaIconUrl)
      {
         _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
         _identityResourcesResolver = identityResourcesResolver ?? throw new ArgumentNullException(nameof(identityResourcesResolver));
         _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
      }

      /// <summary>
      /// Each content override keeps whatever the base built and swaps only BodyText.
      /// </summary>
      public override IContent WelcomeContentVM()
      {
         var content = base.WelcomeContentVM();
         content.BodyText = _identityResourcesResolver.WelcomeContentBodyText;
         return content;
      }

      public override IContent SignedInWelcomeContentVM()
      {
         var content = base.SignedInWelcomeContentVM();
         content.BodyText = _identityResourcesResolver.SignedInWelcomeContentBodyText;
         return content;
      }

      public override IContent SubscriptionExpiredContentVM()
      {
         var content = base.SubscriptionExpiredContentVM();
         content.BodyText = _identityResourcesResolver.SubscriptionExpiredContentBodyText;
         return content;
      }

      /// <summary>
      /// Returns the same fixed address whatever link type is asked for.
      /// </summary>
      public override Uri GetHelpLink(AssistanceType linkType)
      {
         return new Uri(NeverTranslateNS.NeverTranslateClass.NeverTranslate("https://www.obsadex.com"));
      }

      public override Uri GetSignInLink()
      {
         // new Uri throws if the launcher's string is null or isn't an absolute URI; the other
         // launcher-based links behave the same way.
         return new Uri(_urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.SignInSsoWindow));
      }

      public override Uri GetSignOutLink()
      {
         return new Uri(_urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.SignOut));
      }

      public override Uri GetUpgradeCenterLink()
      {
         return new Uri(_urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.UpgradeCenter));
      }

      public override Uri GetPreviousVersionDownloadLink()
      {
         return new Uri(_urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.PreviousVersionDownload));
      }

      public override Uri GetRedirectLink()
      {
         // Appends a launchurl parameter carrying the app's authentication protocol redirect
         // address. The leading & assumes the launcher's URL already has a query string.
         return new Uri($"{_urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.AccountSignedInNoAuthCode)}{NeverTranslateNS.NeverTranslateClass.NeverTranslate("&launchurl=")}{WPFCommonFiles.Protocol.ProtocolHandlers.AuthenticationProtocolParameters.FormattedRedirectUri}");
      }

      public override Uri GetSignOutRedirectLink()
      {
         // Sign-out lands on the logout protocol handler's redirect address rather than on a
         // launcher URL.
         return new Uri(WPFCommonFiles.Protocol.ProtocolHandlers.LogoutProtocolParameters.FormattedRedirectUri);
      }
   }
}
