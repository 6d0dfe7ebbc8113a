/*
 * Picks a culture from the injected supported-language list, either by matching the local machine
 * culture or a three-letter Windows language code. When nothing matches, it falls back to en-US.
 * The machine culture comes from a caller-supplied ICultureRetriever, so the lookup can be tested
 * without touching system state.
 */
using NeverTranslateNS;
using System;
using System.Globalization;
using System.Linq;

namespace CamtasiaBA.Localization
{
  public class DefaultLanguageProvider
  {
    private readonly ISupportedLanguageProvider _supportedLanguageProvider;

    public DefaultLanguageProvider(ISupportedLanguageProvider supportedLanguageProvider)
    {
      if (supportedLanguageProvider == null)
        throw new ArgumentNullException("supportedLanguageProvider");

      _supportedLanguageProvider = supportedLanguageProvider;
    }

    public CultureInfo ResolveFromLocalMachine(ICultureRetriever cultureRetriever) {
      if (cultureRetriever == null)
        throw new ArgumentNullException("cultureRetriever");

      var localMachineCultureInfo = cultureRetriever.GetLocalMachineCultureInfo();
      // Only the ISO three-letter code is compared. A machine culture of de-AT therefore selects
      // the first supported culture whose code is deu, such as de-DE.
      var selectedLanguage = _supportedLanguageProvider.GetSupportedLanguages().FirstOrDefault(sl => sl.ThreeLetterISOLanguageName.Equals(localMachineCultureInfo.ThreeLetterISOLanguageName));
      return selectedLanguage ?? CultureInfo.GetCultureInfo(NeverTranslateClass.NeverTranslate("en-US"));
    }

    public CultureInfo ResolveFromThreeLetterWindowsLanguageName(string threeLetterWindowsLanguageName) {
      if (string.IsNullOrEmpty(threeLetterWindowsLanguageName))
        throw new ArgumentException(NeverTranslateClass.NeverTranslate("threeLetterWindowsLanguageName should not be null or empty"));

      // The comparison below is ordinal and case-sensitive, and Windows language codes are
      // upper-case, so the input enu becomes ENU before matching.
      threeLetterWindowsLanguageName = threeLetterWindowsLanguageName.ToUpper();
      var selectedLanguage = _supportedLanguageProvider.GetSupportedLanguages().FirstOrDefault(sl => sl.ThreeLetterWindowsLanguageName.Equals(threeLetterWindowsLanguageName));
      return selectedLanguage ?? CultureInfo.GetCultureInfo(NeverTranslateClass.NeverTranslate("en-US"));
    }
  }
}
