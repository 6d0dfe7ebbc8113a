/*
 * Picks the UI culture from an installed-language code stored under the local machine registry,
 * allowing only seven supported cultures and falling back to en-US, and holds fixed edition
 * settings. InitializeUICulture reads the code through RegistryKeyWrapper and turns it into a
 * culture with GetCulture. It then makes WPF controls use the current culture's language tag.
 * Registry access goes through IRegistryKey, so GetInstalledLanguage can be given any key
 * implementation. EditionConstantsWrapper exposes the static licensing flag through an instance
 * interface.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using Microsoft.Win32;

using SystemInterface.Microsoft.Win32;

using WPFCommonFiles.Resources.PolymorphicResourceLoader;

namespace EditionConstantsCS
{
    public static class CultureLoader
    {
        public const string en_US = "en-US";
        public const string de_DE = "de-DE";
        public const string ja_JP = "ja-JP";
        public const string fr_FR = "fr-FR";
        public const string zh_CN = "zh-CN";
        public const string es_ES = "es-ES";
        public const string pt_BR = "pt-BR";

        /// <summary>
        /// GetCulture can only choose a culture whose Name is in this list; any other match falls
        /// back to en-US.
        /// </summary>
        private static readonly List<string> _supportedCultureList = new List<string>
        {
            en_US,
            de_DE,
            ja_JP,
            fr_FR,
            zh_CN,
            es_ES,
            pt_BR,
        };

        /// <summary>
        /// Call this once, early: OverrideMetadata on FrameworkElement can be done only once per
        /// type, and a second call throws. The language tag comes from CurrentCulture, which
        /// SetUICulture does not change, so controls follow the thread's formatting culture rather
        /// than the UI culture just set.
        /// </summary>
        public static void InitializeUICulture()
        {
            SetUICulture(GetInstalledLanguage(new RegistryKeyWrapper(Registry.LocalMachine)));

            // This section makes all controls use the language of the current culture.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                                                    typeof(FrameworkElement),
                                                    new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }
        /// <summary>
        /// Only the calling thread's UI culture changes; other threads keep theirs.
        /// </summary>
        public static void SetUICulture(string installLanguage)
        {
            Thread.CurrentThread.CurrentUICulture = GetCulture(installLanguage);
        }

        //This method converts the three letter windows language name to an IETF language
        //identifier to help set CultureInfo.CurrentUICulture.
        public static CultureInfo GetCulture(string installLanguage)
        {
            string cultureString = en_US;

            var cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            // Several specific cultures can share one three-letter Windows name, and only the
            // first one found is checked. If that first match is not supported, the result is
            // en-US even when a later match would be supported. A null or unknown code matches
            // nothing.
            var validCulture = cultures.FirstOrDefault(c => string.Compare(c.ThreeLetterWindowsLanguageName, installLanguage, System.StringComparison.OrdinalIgnoreCase) == 0);

            if (validCulture != null)
            {
                if (_supportedCultureList.Contains(validCulture.Name))
                {
                    cultureString = validCulture.Name;
                }
            }

            // Example: a code whose first match is fr-FR yields fr-FR; a code with no match keeps
            // the en-US default.
            return CultureInfo.CreateSpecificCulture(cultureString);
        }

        /// <summary>
        /// This method retrieves the installation language from the registry.
        /// </summary>
        public static string GetInstalledLanguage(IRegistryKey rootRegistryKey)
        {
            IRegistryKey regKey = null;
            try
            {
                // The subkey is opened read-only. A SecurityException and a missing key both yield
                // the default code "enu"; any other exception is not caught and reaches the
                // caller.
                regKey = rootRegistryKey.OpenSubKey(
                    string.Format("SOFTWARE\\ObsaDex\\Camtasia Studio\\{0}.0", "20"), false);
            }
            catch (SecurityException)
            {
                return "enu";
            }
            if (regKey == null)
            {
                return "enu";
            }

            // The default covers a missing value. A null value converts to an empty string, which
            // the whitespace check below also turns into "enu".
            string installLanguage = System.Convert.ToString(regKey.GetValue("InstallLang", "enu"));
            // The key is closed before the check, since only the string is needed from here on.
            regKey.Close();
            if (string.IsNullOrWhiteSpace(installLanguage))
            {
                installLanguage = "enu";
            }
            return installLanguage;
        }
    }

    public static class EditionConstants
    {
        public static CultureInfo EditionLanguage
        {
            get { return null; }
        }

        public static readonly int EditionKeySource = 0;

        public static readonly bool UseNalpeironLicensing = true;

        /// <summary>
        /// These hold resource key names, not the addresses themselves.
        /// </summary>
        public static readonly string ActivationUrlResourceKey = "IDS_Licensing_OfflineActivation_Url";
        public static readonly string DeactivationUrlResourceKey = "IDS_Licensing_OfflineDeactivation_Url";
        public static readonly bool EnableAllFeatures = false;
    }

    public static class FirstRunWebPageLauncher
    {
        public static void LaunchFirstRunWebPage(FirstRunLauncherDelegate launcherDelegate, IRegistryKey registryKeyWrapper)
        {
        }
    }

    /// <summary>
    /// Lets callers read the static licensing flag through IEditionConstantsWrapper instead of the
    /// static class.
    /// </summary>
    public class EditionConstantsWrapper : IEditionConstantsWrapper
    {
        #region Implementation of IEditionConstantsWrapper

        /// <summary>
        /// Tells if we are using Nalpeiron as our licensing system
        /// </summary>
        public bool UseNalpeironLicensing()
        {
            return EditionConstants.UseNalpeironLicensing;
        }

        #endregion
    }

    /// <summary>
    /// Adapts a RegistryKey to IRegistryKey. Each subkey it opens is wrapped again, so callers only
    /// ever handle the interface.
    /// </summary>
    public class RegistryKeyWrapper : IRegistryKey
    {
        private readonly RegistryKey _registryKey;
        public RegistryKeyWrapper(RegistryKey registryKey)
        {
            _registryKey = registryKey;
        }

        public IRegistryKey OpenSubKey(string name, bool writable)
        {
            RegistryKey key;
            key = _registryKey.OpenSubKey(name, writable);
            // A missing subkey gives null rather than a wrapper around null, so callers such as
            // GetInstalledLanguage must test for null.
            return key == null ? null : new RegistryKeyWrapper(key);
        }

        public object GetValue(string name, object defaultValue)
        {
            // With no wrapped key the default comes back, just as RegistryKey.GetValue does for a
            // missing value.
            return _registryKey == null ? defaultValue : _registryKey.GetValue(name, defaultValue);
        }

        public void Close()
        {
            // Closing a wrapper that holds no key does nothing.
            _registryKey?.Close();
        }
    }
}
