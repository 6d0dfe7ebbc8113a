/*
 * Translates English text by reverse lookup. It finds the en-US entry whose value equals the text,
 * takes that entry's Id, and returns the entry with the same Id from the target culture.
 * Successfully parsed files are cached per culture for the life of the instance. A miss at either
 * step returns the English text unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NeverTranslateNS;

namespace CamtasiaInstallerUI.Localization;

public class WixStringLocalizer
{
    private readonly IWixLocalizationStringsLoader _wixLocalizationStringsLoader;
    /// <summary>
    /// Only successful loads are stored, so a culture whose file is missing is searched for again
    /// on every call.
    /// </summary>
    private readonly Dictionary<CultureInfo, WixLocalization> _cachedStrings = new();

    public WixStringLocalizer(IWixLocalizationStringsLoader wixLocalizationStringsLoader)
    {
        _wixLocalizationStringsLoader = wixLocalizationStringsLoader
                                       ?? throw new ArgumentNullException(nameof(wixLocalizationStringsLoader));
    }

    WixLocalization LoadStringsForCulture(CultureInfo culture)
    {
        if (!_cachedStrings.ContainsKey(culture))
        {
            _cachedStrings[culture] = _wixLocalizationStringsLoader.Load(culture);
        }

        return _cachedStrings[culture];
    }

    private string LocalizeString(
        string englishText,
        WixLocalization englishStrings,
        WixLocalization localizedStrings
    )
    {
        // The value comparison ignores case and takes the first hit. "next" matches an entry
        // valued "Next", and two Ids sharing the same English text resolve to the earlier one.
        var englishWixString =
            englishStrings.BootstrapperStrings.FirstOrDefault(s =>
                s.Value!.Equals(
                    englishText,
                    StringComparison.OrdinalIgnoreCase
                ));

        if (englishWixString == null)
        {
            return englishText;
        }

        var localizedWixString =
            localizedStrings.BootstrapperStrings.FirstOrDefault(s => s.Id!.Equals(englishWixString.Id!));

        if (localizedWixString == null)
        {
            return englishText;
        }

        return localizedWixString.Value!;
    }

    public string Localize(string englishText, CultureInfo culture)
    {
        // The English file is loaded outside the try, so a missing en-US file throws to the caller
        // instead of falling back.
        var neutralCulture = LoadStringsForCulture(CultureInfo.GetCultureInfo(NeverTranslateClass.NeverTranslate("en-US")));
        WixLocalization localizedStrings;

        try
        {
            // For en-US itself, this reuses the cached file and returns the file's own casing of
            // the matched value.
            localizedStrings = LoadStringsForCulture(culture);
        }
        catch (FileNotFoundException)
        {
            return englishText;
        }

        return LocalizeString(englishText, neutralCulture, localizedStrings);
    }
}
