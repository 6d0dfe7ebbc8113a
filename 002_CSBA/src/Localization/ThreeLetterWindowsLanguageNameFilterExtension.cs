/*
 * Returns the first culture whose name or three-letter Windows language name equals the given
 * code, ignoring case, so both "de-de" and "deu" match de-DE. It returns null when nothing
 * matches.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CSBA.Localization
{
    public static class ThreeLetterWindowsLanguageNameFilterExtension
    {
        public static CultureInfo GetFromThreeLetterWindowsLanguageName(
            this IEnumerable<CultureInfo> cultureInfos, string threeLetterWindowsLanguageName)
        {
            return cultureInfos
                .FirstOrDefault(cultureInfo =>cultureInfo.Name.ToLowerInvariant().Equals(threeLetterWindowsLanguageName.ToLowerInvariant())
                || cultureInfo.ThreeLetterWindowsLanguageName.ToLowerInvariant().Equals(threeLetterWindowsLanguageName.ToLowerInvariant()));
        }

    }
}
