using System;
using System.Globalization;
using System.Linq;
using CamtasiaInstallerUI.Interfaces;
using EditionConstantsCS;
using NeverTranslateNS;

namespace CamtasiaInstallerUI.Localization;

/// <summary>
/// Decides the language setup runs in. A language given on the command line wins, then the
/// language of the existing installation (TSC_LANG); a fresh interactive setup asks the user,
/// offering the machine's language, or en-US when the machine's is not supported.
/// </summary>
public class ApplicationCultureDecider
{
    private readonly IEditionConstantsWrapper _editionConstants;
    private readonly ISupportedLanguageProvider _supportedLanguageProvider;
    private readonly IMachineCultureRetriever _machineCultureRetriever;
    private readonly ILanguageSelector _languageSelector;

    public ApplicationCultureDecider(
        IEditionConstantsWrapper editionConstants,
        ISupportedLanguageProvider supportedLanguageProvider,
        IMachineCultureRetriever machineCultureRetriever,
        ILanguageSelector languageSelector)
    {
        _editionConstants = editionConstants ?? throw new ArgumentNullException(nameof(editionConstants));
        _supportedLanguageProvider = supportedLanguageProvider ?? throw new ArgumentNullException(nameof(supportedLanguageProvider));
        _machineCultureRetriever = machineCultureRetriever ?? throw new ArgumentNullException(nameof(machineCultureRetriever));
        _languageSelector = languageSelector ?? throw new ArgumentNullException(nameof(languageSelector));
    }

    /// <summary>
    /// Returns null when the language named on the command line is not supported, or when the
    /// user closes the language dialog: setup then exits.
    /// </summary>
    public CultureInfo DecideApplicationCulture(string commandLineLanguage, string installedLanguage, bool isQuiet)
    {
        var supportedLanguages = _supportedLanguageProvider.GetSupportedLanguages().ToList();

        if (!string.IsNullOrWhiteSpace(commandLineLanguage))
        {
            return supportedLanguages.GetFromThreeLetterWindowsLanguageName(commandLineLanguage);
        }

        var installed = string.IsNullOrWhiteSpace(installedLanguage) ? null : supportedLanguages.GetFromThreeLetterWindowsLanguageName(installedLanguage);
        if (installed != null)
        {
            return installed;
        }

        var machineCulture = _machineCultureRetriever.GetLocalMachineCultureInfo();
        var defaultCulture = supportedLanguages.FirstOrDefault(c => c.ThreeLetterISOLanguageName == machineCulture.ThreeLetterISOLanguageName)
                             ?? CultureInfo.GetCultureInfo(NeverTranslateClass.NeverTranslate("en-US"));

        return isQuiet ? defaultCulture : _languageSelector.PromptForLanguageSelection(defaultCulture);
    }
}
