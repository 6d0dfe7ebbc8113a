/*
 * Exposes a fixed list of five supported UI cultures built from culture names. The order matters
 * because lookups that use this list take the first match.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NeverTranslateNS;

namespace CSBA.Localization
{
    public class SupportedLanguageProvider : ISupportedLanguageProvider
    {
        private static readonly string[] _supportedLanguageCodes = {
                NeverTranslateClass.NeverTranslate("en-US"),
                NeverTranslateClass.NeverTranslate("de-DE"),
                NeverTranslateClass.NeverTranslate("ja-JP"),
                NeverTranslateClass.NeverTranslate("fr-FR"),
                NeverTranslateClass.NeverTranslate("zh-CN")
            };

        public IEnumerable<CultureInfo> GetSupportedLanguages()
        {
            // The query is deferred, so the CultureInfo instances are fetched again each time the
            // result is enumerated.
            return from s in _supportedLanguageCodes select CultureInfo.GetCultureInfo(s);
        }
    }

}
