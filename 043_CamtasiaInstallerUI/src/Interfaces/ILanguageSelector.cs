/*
 * Asks the user for a language; null means no choice was confirmed.
 */
using System.Globalization;

namespace CamtasiaInstallerUI.Interfaces;

public interface ILanguageSelector
{
    CultureInfo? PromptForLanguageSelection(CultureInfo defaultCulture);
}
