/*
 * Supplies the logout endpoint for each server environment, on the same host as the matching token
 * endpoint in Signin and differing only in path.
 */
using System;
using System.Collections.Generic;
using Identity.Product.Services.Interfaces;
using NeverTranslateNS;

namespace Identity.Product.Services.Impl.ServerUri;

internal sealed class Signout : IServerUri
{
	private static Signout _instance;

	private readonly Dictionary<AccountController.ServerEnum, string> _serverMapping;

	/// <summary>
	/// The instance is created on first access and reused, and its mapping is not changed after
	/// construction.
	/// </summary>
	public static IServerUri Instance => _instance ?? (_instance = new Signout());

	public Uri GetUri(AccountController.ServerEnum server)
	{
		// An environment with no entry throws KeyNotFoundException.
		return new Uri(_serverMapping[server]);
	}

	public Uri GetServerUriFromSettings()
	{
		return GetUri(Settings.Server);
	}

	private Signout()
	{
		_serverMapping = new Dictionary<AccountController.ServerEnum, string>
		{
			{
				AccountController.ServerEnum.Development,
				NeverTranslateClass.NeverTranslate("https://login.vendor-dev.example/v2/logout")
			},
			{
				AccountController.ServerEnum.Live,
				NeverTranslateClass.NeverTranslate("https://login.vendor.example/v2/logout")
			},
			{
				AccountController.ServerEnum.Stage,
				NeverTranslateClass.NeverTranslate("https://login.vendor-stage.example/v2/logout")
			}
		};
	}
}
