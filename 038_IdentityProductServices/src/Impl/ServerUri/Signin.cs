/*
 * Supplies the full OAuth token endpoint, not just a host, for each server environment;
 * GetServerUriFromSettings returns the one for the configured environment, with Live used when the
 * configuration has no Server key.
 */
using System;
using System.Collections.Generic;
using Identity.Product.Services.Interfaces;
using NeverTranslateNS;

namespace Identity.Product.Services.Impl.ServerUri;

internal sealed class Signin : IServerUri
{
	private static Signin _instance;

	private readonly Dictionary<AccountController.ServerEnum, string> _serverMapping;

	public static IServerUri Instance => _instance ?? (_instance = new Signin());

	public Uri GetUri(AccountController.ServerEnum server)
	{
		// Only the three environments in the table resolve; any other enum value throws
		// KeyNotFoundException.
		return new Uri(_serverMapping[server]);
	}

	public Uri GetServerUriFromSettings()
	{
		return GetUri(Settings.Server);
	}

	private Signin()
	{
		_serverMapping = new Dictionary<AccountController.ServerEnum, string>
		{
			{
				AccountController.ServerEnum.Development,
				NeverTranslateClass.NeverTranslate("https://login.vendor-dev.example/oauth/token")
			},
			{
				AccountController.ServerEnum.Live,
				NeverTranslateClass.NeverTranslate("https://login.vendor.example/oauth/token")
			},
			{
				AccountController.ServerEnum.Stage,
				NeverTranslateClass.NeverTranslate("https://login.vendor-stage.example/oauth/token")
			}
		};
	}
}
