/*
 * Decides how a URL launch happens. In Production or Staging, the environment manager maps a
 * targetable key to a URL, which the launcher gate opens. In any other environment, or when no URL
 * is mapped, the caller's own default launch action runs instead.
 */
using System;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.DevStageLive;
using IServerEnvironmentManager = WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager;

namespace WPFCommonFiles.DevStageLive {
   public interface IServerTargetUrlRouter {
      void LaunchUrlBasedOnTarget(Action defaultUrlLaunchFunc, string targetableKey);
   }

   public class ServerTargetUrlRouter : IServerTargetUrlRouter {
      private readonly IUrlLauncherGate _urlLauncherGate;
      private readonly IServerEnvironmentManager _serverEnvironmentManager;

      public ServerTargetUrlRouter(IUrlLauncherGate urlLauncherGate, IServerEnvironmentManager serverEnvironmentManager) {
         _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
         _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
      }

      /// <summary>
      /// The key is looked up only in Production or Staging, so other environments never depend on
      /// the mapping.
      /// </summary>
      public void LaunchUrlBasedOnTarget(Action defaultUrlLaunchFunc, string targetableKey) {
         if ((_serverEnvironmentManager.ServerEnvironment == ServerEnvironment.Production) ||
             (_serverEnvironmentManager.ServerEnvironment == ServerEnvironment.Staging)) {
            string urlBasedOnTarget = _serverEnvironmentManager.GetUrlForKey(targetableKey);

            // A null or empty URL means the key has no target, so control falls through to the
            // default.
            if (!string.IsNullOrEmpty(urlBasedOnTarget)) {
               _urlLauncherGate.LaunchUrl(urlBasedOnTarget);

               return;
            }
         }

         // Reached when the environment is not targeted or no URL was mapped.
         defaultUrlLaunchFunc();
      }
   }
}
