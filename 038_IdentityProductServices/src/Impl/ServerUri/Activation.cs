/*
 * Maps each server environment, Development, Live or Stage, to a fixed activation base address,
 * creating the instance on first use of Instance and reusing it afterwards;
 * GetServerUriFromSettings picks the address for the environment that Settings.Server reports.
 */
using System;
using System.Collections.Generic;
using Identity.Product.Services.Interfaces;
using NeverTranslateNS;

namespace Identity.Product.Services.Impl.ServerUri;

internal class Activation : IServerUri
{
	private static IServerUri _instance;

	private readonly Dictionary<AccountController.ServerEnum, string> _serverMapping;

	public static IServerUri Instance => _instance ?? (_instance = new Activation());

	public Uri GetUri(AccountController.ServerEnum server)
	{
		// An environment with no entry makes the indexer throw KeyNotFoundException, and a new Uri
		// is parsed on every call.
		return new Uri(_serverMapping[server]);
	}

	public Uri GetServerUriFromSettings()
	{
		return GetUri(Settings.Server);
	}

	private Activation()
	{
		_serverMapping = new Dictionary<AccountController.ServerEnum, string>
		{
			{
				AccountController.ServerEnum.Development,
				NeverTranslateClass.NeverTranslate("https://activation.cloud.vendor-dev.example")
			},
			{
				AccountController.ServerEnum.Live,
				NeverTranslateClass.NeverTranslate("https://activation.cloud.vendor.example")
			},
			{
				AccountController.ServerEnum.Stage,
				NeverTranslateClass.NeverTranslate("https://activation.cloud.vendor-stage.example")
			}
		};
	}
}
