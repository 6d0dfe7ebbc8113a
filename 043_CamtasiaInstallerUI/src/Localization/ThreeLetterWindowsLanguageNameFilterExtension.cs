/*
 * Finds the first culture whose full name or three-letter Windows language name equals the given
 * text, ignoring case. For example, "DEU" and "de-de" both match de-DE. It returns null when
 * nothing matches.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CamtasiaInstallerUI.Localization;

public static class ThreeLetterWindowsLanguageNameFilterExtension
{
    public static CultureInfo GetFromThreeLetterWindowsLanguageName(
        this IEnumerable<CultureInfo> cultureInfos,
        string threeLetterWindowsLanguageName
    )
    {
        return cultureInfos.FirstOrDefault(cultureInfo =>
            cultureInfo.Name.ToLowerInvariant().Equals(threeLetterWindowsLanguageName.ToLowerInvariant())
            || cultureInfo.ThreeLetterWindowsLanguageName.ToLowerInvariant()
                .Equals(threeLetterWindowsLanguageName.ToLowerInvariant())
        );
    }
}
