using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using RegistryAccess.Interfaces;

namespace WPFCamtasia
{
    /// <summary>
    /// Retrieves the UI language from the installer, validates it, and loads the appropriate resource language.
    /// </summary>
    public static class CultureLoader
    {
        public const string en_US = "en-US";
        public const string de_DE = "de-DE";
        public const string ja_JP = "ja-JP";

        /// <summary>
        /// Order matters: the first entry is the fallback culture used by SetUICulture, and only
        /// names in this list can be selected.
        /// </summary>
        private static readonly List<string> _supportedCultureList = new List<string>() { en_US, de_DE, ja_JP };

        /// <summary>
        /// Retrieves the installer language from the registry and initializes Camtasia with a corresponding UI resource lanugage.
        /// </summary>
        public static void InitializeUICultureFromRegistry()
        {
            // Reads from the local machine hive, so the value written by the installer applies to
            // every user.
            string installLanguage = GetInstalledLanguage(new RegistryKeyWrapper(Microsoft.Win32.Registry.LocalMachine));
            SetUICulture(installLanguage);
        }

        /// <summary>
        /// Gets the language that is installed with Camtasia 
        /// (This is set in the registry by the installer when run in multi-language).
        /// </summary>
        /// <returns>String InstallerLanguage</returns>
        public static string GetInstalledLanguage(IRegistryKey rootRegistryKey)
        {
            IRegistryKey subKey;
            try
            {
                // Opened read-only. With "9" the formatted subkey ends in \9.0.
                subKey = rootRegistryKey.OpenSubKey(string.Format(@"SOFTWARE\ObsaDex\Camtasia Studio\{0}.0", "9"), false);
            }
            catch (System.Security.SecurityException)
            {
                // Without permission to read the key, the same fallback code is returned as when
                // the key or the value is absent.
                return "enu";
            }
            if (subKey == null)
            {
                return "enu";
            }
            string installerLanguage = Convert.ToString(subKey.GetValue("InstallLang", "enu"));
            subKey.Close();
            return installerLanguage;
        }

        /// <summary>
        /// Sets the Thread UI Culture based on the installerLanguage
        /// </summary>
        /// <param name="installLanguage"></param>
        public static void SetUICulture(string installLanguage)
        {
            // default to English, it will be en-US
            string cultureInfoName = _supportedCultureList.First();

            // Compares the installer value with each specific culture's three-letter Windows
            // language name, ignoring case; the first match wins.
            CultureInfo installLanguageCultureInfo = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                                                        .FirstOrDefault(c => string.Compare(c.ThreeLetterWindowsLanguageName,
                                                        installLanguage, StringComparison.OrdinalIgnoreCase) == 0);

            if (installLanguageCultureInfo != null)
            {
                // this check is to ensure that the app will not crash due to missing resource satellite dll.
                if (_supportedCultureList.Contains(installLanguageCultureInfo.Name))
                {
                    cultureInfoName = installLanguageCultureInfo.Name;
                }
            }
            // Only the calling thread's UI culture is set; other threads are not affected.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(cultureInfoName);
        }
    }
}
