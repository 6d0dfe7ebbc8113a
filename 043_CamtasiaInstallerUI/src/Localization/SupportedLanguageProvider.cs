/*
 * Supplies a fixed list of seven cultures. The CultureInfo objects are created lazily each time
 * the result is enumerated.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NeverTranslateNS;

namespace CamtasiaInstallerUI.Localization;

public class SupportedLanguageProvider : ISupportedLanguageProvider
{
    public IEnumerable<CultureInfo> GetSupportedLanguages()
    {
        return _supportedLanguageCodes.Select(code => CultureInfo.GetCultureInfo(code));
    }

    /// <summary>
    /// Callers receive the cultures in this order. Each code must be a name that
    /// CultureInfo.GetCultureInfo accepts, or enumeration throws.
    /// </summary>
    static readonly string[] _supportedLanguageCodes =
    [
        NeverTranslateClass.NeverTranslate("en-US"),
        NeverTranslateClass.NeverTranslate("de-DE"),
        NeverTranslateClass.NeverTranslate("ja-JP"),
        NeverTranslateClass.NeverTranslate("fr-FR"),
        NeverTranslateClass.NeverTranslate("zh-CN"),
        NeverTranslateClass.NeverTranslate("es-ES"),
        NeverTranslateClass.NeverTranslate("pt-BR"),
    ];
}
