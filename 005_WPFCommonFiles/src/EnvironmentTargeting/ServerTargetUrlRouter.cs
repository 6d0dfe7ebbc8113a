/*
 * Launches either a URL from the environment config file or a default action, depending on the
 * target server environment. In Dev or Stage, a non-empty configured URL for the key is launched
 * through the gate. In Live, or when no URL is configured, the caller's default launch action runs
 * instead.
 */
using System;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.DevStageLive;

namespace WPFCommonFiles.EnvironmentTargeting
{
	public class ServerTargetUrlRouter : IServerTargetUrlRouter
	{
		private readonly IUrlLauncherGate _urlLauncherGate;
		private readonly IServerEnvironmentManager _serverEnvironmentManager;

		public ServerTargetUrlRouter(IUrlLauncherGate urlLauncherGate, IServerEnvironmentManager serverEnvironmentManager)
		{
			_urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
			_serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
		}

		public void LaunchUrlBasedOnTarget(Action defaultUrlLaunchFunc, string targetableKey)
		{
			// Live never reads the config file here, so any Live entries in it have no effect on
			// this method.
			if (_serverEnvironmentManager.ServerEnvironment == ServerEnvironment.Dev ||
			    _serverEnvironmentManager.ServerEnvironment == ServerEnvironment.Stage)
			{
				var url = _serverEnvironmentManager.GetUrlForKey(targetableKey);
				if (!String.IsNullOrEmpty(url))
				{
					_urlLauncherGate.LaunchUrl(url);
					return;
				}
			}

			defaultUrlLaunchFunc.Invoke();
		}
	}
}
