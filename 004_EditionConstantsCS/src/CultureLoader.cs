/*
 * Chooses the thread UI culture from a three-letter language code read from the local-machine
 * registry, falling back to en-US when the key, the value or a matching supported culture is
 * missing. InitializeUICulture reads the code, maps it with GetCulture, then sets WPF's default
 * element language from CultureInfo.CurrentCulture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Markup;

namespace EditionConstantsCS;

public static class CultureLoader
{
	public const string en_US = "en-US";
	public const string de_DE = "de-DE";
	public const string ja_JP = "ja-JP";
	public const string fr_FR = "fr-FR";
	public const string zh_CN = "zh-CN"; 
	public const string es_ES = "es-ES";
	public const string pt_BR = "pt-BR";

	private static readonly List<string> _supportedCultureList = new()
	{
		en_US,
		de_DE,
		ja_JP,
		fr_FR,
		zh_CN,
		es_ES,
		pt_BR
	};

	public static void InitializeUICulture()
	{
		SetUICulture(GetInstalledLanguage( new RegistryKeyWrapper( Microsoft.Win32.Registry.LocalMachine ) ));

		// WPF rejects a second metadata override for the same type, so this method must run only
		// once.
		FrameworkElement.LanguageProperty.OverrideMetadata( typeof( FrameworkElement ), new FrameworkPropertyMetadata( XmlLanguage.GetLanguage( CultureInfo.CurrentCulture.IetfLanguageTag ) ) );
	}

	public static IEnumerable<CultureInfo> GetSupportedCultures() => _supportedCultureList.Select(code => CultureInfo.GetCultureInfo(code));

	public static void SetUICulture(string installLanguage) =>
		Thread.CurrentThread.CurrentUICulture = GetCulture( installLanguage );

	public static CultureInfo GetCulture( string installLanguage )
	{
		const string defaultLanguage = en_US;

		// Cultures are tried in list order by their Windows three-letter name, ignoring case:
		// "deu" matches de-DE, and no match gives en-US.
		return _supportedCultureList	
			.Select( code => CultureInfo.CreateSpecificCulture( code ) )
			.FirstOrDefault( sc => sc.ThreeLetterWindowsLanguageName.Equals( installLanguage, System.StringComparison.InvariantCultureIgnoreCase ) ) ??
			CultureInfo.CreateSpecificCulture( defaultLanguage );
	}

	public static string GetInstalledLanguage(IRegistryKey rootRegistryKey)
	{
		IRegistryKey? hkey;
		try
		{
			hkey = rootRegistryKey.OpenSubKey( RegistryKeyPathProvider.CamtasiaRegistryKeyPath, false );
		}
		catch(SecurityException)
		{
			//Could not access key. 
			//No custom language, use default English	
			return "enu";
		}

		if ( hkey == null )
		{
			// Key not found
			return "enu";
		}

		// Convert.ToString turns a null value into an empty string, which the blank check below
		// replaces with "enu".
		string? installLanguage = Convert.ToString( hkey.GetValue( "InstallLang", defaultValue: "enu" ) );
		hkey.Close();

		if ( string.IsNullOrWhiteSpace( installLanguage ) )
		{
			installLanguage = "enu";
		}
		return installLanguage;
	}
}
