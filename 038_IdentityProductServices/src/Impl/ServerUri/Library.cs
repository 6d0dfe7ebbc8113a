/*
 * Resolves the library service base address for a server environment from a three-entry table
 * built once in the private constructor, so callers reach it only through the lazily created
 * Instance.
 */
using System;
using System.Collections.Generic;
using Identity.Product.Services.Interfaces;
using NeverTranslateNS;

namespace Identity.Product.Services.Impl.ServerUri;

internal sealed class Library : IServerUri
{
	private static Library _instance;

	private readonly Dictionary<AccountController.ServerEnum, string> _serverMapping;

	public static IServerUri Instance => _instance ?? (_instance = new Library());

	public Uri GetUri(AccountController.ServerEnum server)
	{
		return new Uri(_serverMapping[server]);
	}

	public Uri GetServerUriFromSettings()
	{
		// The environment comes from Settings.Server, which caches its first configuration read
		// unless its setter overrides it.
		return GetUri(Settings.Server);
	}

	private Library()
	{
		_serverMapping = new Dictionary<AccountController.ServerEnum, string>
		{
			{
				AccountController.ServerEnum.Development,
				NeverTranslateClass.NeverTranslate("https://library.cloud.vendor-dev.example")
			},
			{
				AccountController.ServerEnum.Live,
				NeverTranslateClass.NeverTranslate("https://library.cloud.vendor.example")
			},
			{
				AccountController.ServerEnum.Stage,
				NeverTranslateClass.NeverTranslate("https://library.cloud.vendor-stage.example")
			}
		};
	}
}
