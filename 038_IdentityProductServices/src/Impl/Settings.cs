/*
 * Decides which server environment the address classes use: the first read of Server looks up the
 * Server key in the app settings of the executing assembly's configuration file, logs what it
 * found, and caches the result, falling back to Live when the key is absent; the setter replaces
 * the cached value.
 */
using System;
using System.Configuration;
using System.Reflection;
using NeverTranslateNS;
using ObsaDex.Logging;

namespace Identity.Product.Services.Impl;

internal static class Settings
{
	private static AccountController.ServerEnum? _server;

	public static AccountController.ServerEnum Server
	{
		get
		{
			if (!_server.HasValue)
			{
				KeyValueConfigurationElement keyValueConfigurationElement = GetSetting(NeverTranslateClass.NeverTranslate("Server"));
				// Enum.Parse throws ArgumentException for text that names no member, leaving
				// _server empty so the next read tries again.
				_server = ((keyValueConfigurationElement == null) ? AccountController.ServerEnum.Live : ((AccountController.ServerEnum)Enum.Parse(typeof(AccountController.ServerEnum), keyValueConfigurationElement.Value)));
			}
			return _server.Value;
		}
		set
		{
			_server = value;
		}
	}

	private static KeyValueConfigurationElement GetSetting(string name)
	{
		string location = Assembly.GetExecutingAssembly().Location;
		KeyValueConfigurationElement keyValueConfigurationElement = ConfigurationManager.OpenExeConfiguration(location).AppSettings.Settings[name];
		Log.Info(NeverTranslateClass.NeverTranslate($"{name}={((keyValueConfigurationElement == null) ? NeverTranslateClass.NeverTranslate("Not found") : keyValueConfigurationElement.Value)} : {location}"));
		return keyValueConfigurationElement;
	}
}
