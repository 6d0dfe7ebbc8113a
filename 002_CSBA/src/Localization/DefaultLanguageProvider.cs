/*
 * Picks a supported UI culture from either the machine's installed culture or a three-letter
 * Windows language code. When nothing in the supported list matches, it falls back to en-US. Both
 * lookups take the first match in the provider's order, and the constructor rejects a null
 * provider.
 */
using System;
using System.Globalization;
using System.Linq;
using NeverTranslateNS;

namespace CSBA.Localization
{
    public class DefaultLanguageProvider
    {
        private readonly ISupportedLanguageProvider _supportedLanguageProvider;

        public DefaultLanguageProvider(ISupportedLanguageProvider supportedLanguageProvider)
        {
            if (supportedLanguageProvider == null) throw new ArgumentNullException("supportedLanguageProvider");
            _supportedLanguageProvider = supportedLanguageProvider;
        }

        /// <summary>
        /// Matching uses the three-letter ISO language name only, so the region is ignored: a
        /// machine culture of de-AT has the ISO name "deu" and resolves to the supported de-DE
        /// entry.
        /// </summary>
        public CultureInfo ResolveFromLocalMachine(ICultureRetriever cultureRetriever)
        {
            if (cultureRetriever == null) throw new ArgumentNullException("cultureRetriever");

            var localMachine = cultureRetriever.GetLocalMachineCultureInfo();
            var matchingLanguage = _supportedLanguageProvider.GetSupportedLanguages()
                .FirstOrDefault(sl => sl.ThreeLetterISOLanguageName.Equals(localMachine.ThreeLetterISOLanguageName));
            return matchingLanguage ?? CultureInfo.GetCultureInfo(NeverTranslateClass.NeverTranslate("en-US"));
        }

        public CultureInfo ResolveFromThreeLetterWindowsLanguageName(string threeLetterWindowsLanguageName)
        {
            if (string.IsNullOrEmpty(threeLetterWindowsLanguageName))
                throw new ArgumentException(NeverTranslateClass.NeverTranslate(string.Format("{0} should not be null or empty", "threeLetterWindowsLanguageName")));

            // .NET reports ThreeLetterWindowsLanguageName in upper case, so upper-casing the input
            // makes the lookup case-insensitive; for example, "deu" becomes "DEU" and matches
            // de-DE.
            threeLetterWindowsLanguageName = threeLetterWindowsLanguageName.ToUpper();
            var matchingLanguage = _supportedLanguageProvider.GetSupportedLanguages()
                .FirstOrDefault(sl => sl.ThreeLetterWindowsLanguageName.Equals(threeLetterWindowsLanguageName));
            return matchingLanguage ?? CultureInfo.GetCultureInfo(NeverTranslateClass.NeverTranslate("en-US"));
        }
    }
}
