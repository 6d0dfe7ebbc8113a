/*
 * Supplies the profile service base address for each server environment from a table filled once
 * in the private constructor; unlike the other address classes here, this one is public, but it
 * can still be obtained only through the lazily created Instance.
 */
using System;
using System.Collections.Generic;
using Identity.Product.Services.Interfaces;
using NeverTranslateNS;

namespace Identity.Product.Services.Impl.ServerUri;

public sealed class MyAccount : IServerUri
{
	private static MyAccount _instance;

	private readonly Dictionary<AccountController.ServerEnum, string> _serverMapping;

	public static IServerUri Instance => _instance ?? (_instance = new MyAccount());

	public Uri GetUri(AccountController.ServerEnum server)
	{
		// Each call parses a new Uri, and an environment missing from the table throws
		// KeyNotFoundException.
		return new Uri(_serverMapping[server]);
	}

	public Uri GetServerUriFromSettings()
	{
		return GetUri(Settings.Server);
	}

	private MyAccount()
	{
		_serverMapping = new Dictionary<AccountController.ServerEnum, string>
		{
			{
				AccountController.ServerEnum.Development,
				NeverTranslateClass.NeverTranslate("https://profile.cloud.vendor-dev.example")
			},
			{
				AccountController.ServerEnum.Live,
				NeverTranslateClass.NeverTranslate("https://profile.cloud.vendor.example")
			},
			{
				AccountController.ServerEnum.Stage,
				NeverTranslateClass.NeverTranslate("https://profile.cloud.vendor-stage.example")
			}
		};
	}
}
