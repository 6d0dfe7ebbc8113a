using CurrentVersion;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Markup;

namespace EditionConstantsCS
{
  /// <summary>
  /// Loads Culture and sets UI Culture information for applications
  /// </summary>
  public static class CultureLoader
  {
    #region Culture Constants
    /// <summary>
    /// en-US human readable parameter option
    /// </summary>
    public const string en_US = "en-US";

    /// <summary>
    /// de-DE human readable parameter option
    /// </summary>
    public const string de_DE = "de-DE";

    /// <summary>
    /// ja-JP human readable parameter option
    /// </summary>
    public const string ja_JP = "ja-JP";

    /// <summary>
    /// fr-FR human readable parameter option
    /// </summary>
    public const string fr_FR = "fr-FR";

    /// <summary>
    /// zh-CN human readable parameter option
    /// </summary>
    public const string zh_CN = "zh-CN";

    /// <summary>
    /// es-ES human readable parameter option
    /// </summary>
    public const string es_ES = "es-ES";

    /// <summary>
    /// pt-BR human readable parameter option
    /// </summary>
    public const string pt_BR = "pt-BR";
    #endregion Culture Constants

    /// <summary>
    /// Sets the UI Culture to be used with instructing CLR to use CultureInfo retrieved from GetCulture method.
    /// Also configures resoruce lookups in XAML.
    /// </summary>
    public static void InitializeUICulture()
    {
      // NOTE: This sets the culture for the UI elements and looks up resources. But the current thread culture info will remain.
      // Don't do anything else that uses the thread culture info or will break.
      SetUICulture(GetInstalledLanguage(new RegistryKeyWrapper(Microsoft.Win32.Registry.LocalMachine)));

      // Any element without its own Language gets this tag, so XAML formatting follows the culture
      // chosen here. It reads CurrentCulture, which is never changed here, so it is the machine's
      // culture rather than the UI culture set above.
      FrameworkElement.LanguageProperty.OverrideMetadata(
              typeof(FrameworkElement),
              new FrameworkPropertyMetadata(
                System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
    }

    /// <summary>
    /// Sets current UI culture
    /// </summary>
    /// <param name="installLanguage">three letter Windows locale culture/installed product culture</param>
    public static void SetUICulture(string installLanguage)
    {
      // Only the UI culture changes, so resource lookups follow the installed language while
      // number and date formatting keep the machine settings.
      Thread.CurrentThread.CurrentUICulture = GetCulture(installLanguage); // change only the UI of the thread
    }

    /// <summary>
    /// Returns culture for given install language
    /// </summary>
    /// <param name="installLanguage">three letter Windows locale culture/installed product culture</param>
    /// <returns>CultureInfo object representing the installed culture; returns en-US if nothing else matches</returns>
    public static CultureInfo GetCulture(string installLanguage)
    {
      // Stays en-US unless a match is found and it is one of the seven supported cultures.
      string ietfCultureCountryCode = en_US;
      // Takes the first specific culture whose Windows three-letter name matches, ignoring case.
      // Several cultures can share one code, so which one wins depends on the order the framework
      // returns them in.
      var supportedCulture = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                                        .FirstOrDefault(c => string.Compare(c.ThreeLetterWindowsLanguageName, installLanguage, StringComparison.OrdinalIgnoreCase) == 0);

      // A match outside the supported list, such as a regional variant, still falls back to en-US.
      if (supportedCulture != null && _supportedCultureList.Contains(supportedCulture.Name))
        ietfCultureCountryCode = supportedCulture.Name;

      return CultureInfo.CreateSpecificCulture(ietfCultureCountryCode);
    }

    /// <summary>
    /// Returns installed language/culture for this product
    /// </summary>
    /// <returns>three letter Windows locale culture</returns>
    public static string GetInstalledLanguage(IRegistryKey rootRegistryKey)
    {
      IRegistryKey registryKey;
      try
      {
        // Read-only open of the key for the current major version; with CurrMajor "20" the path
        // ends in "20.0".
        registryKey = rootRegistryKey.OpenSubKey($@"SOFTWARE\ObsaDex\Camtasia Studio\{VersionConstants.CurrMajor}.0", false);
      }
      catch (SecurityException)
      {
        // Without permission to read the key, the product counts as installed in English.
        return "enu";
      }
      // A missing key means no earlier install, so English is used.
      if (registryKey == null)
        return "enu";

      // A missing value also becomes "enu", and a value that is not a string is turned into text.
      var language = Convert.ToString(registryKey.GetValue("InstallLang", "enu"));
      registryKey.Close();
      // An empty or blank stored value would match no culture, so it is replaced with "enu".
      if (string.IsNullOrWhiteSpace(language))
        language = "enu";
      return language;
    }

    /// <summary>
    /// Supported specific cultures; GetCulture only returns a culture named in this list.
    /// </summary>
    private static readonly List<string> _supportedCultureList = new List<string>
    {
      en_US,
      de_DE,
      ja_JP,
      fr_FR,
      zh_CN,
      es_ES,
      pt_BR
    };
  }
}
