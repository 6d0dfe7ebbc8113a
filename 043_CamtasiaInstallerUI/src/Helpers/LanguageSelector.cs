/*
 * Shows the language dialog with a view model preselected to the given culture. It returns the
 * chosen culture, or null when the dialog is not confirmed.
 */
using System;
using System.Globalization;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Localization;
using CamtasiaInstallerUI.ViewModel;
using CamtasiaInstallerUI.Windows;

namespace CamtasiaInstallerUI.Helpers;

public class LanguageSelector : ILanguageSelector
{
    private readonly IApplicationCultureModifier _cultureModifier;

    public LanguageSelector(IApplicationCultureModifier cultureModifier)
    {
        // Rejecting null here means the dialog's view model always receives a culture modifier.
        _cultureModifier = cultureModifier ?? throw new ArgumentNullException(nameof(cultureModifier));
    }

    public CultureInfo? PromptForLanguageSelection(CultureInfo defaultCulture)
    {
        var vm =
            new SelectLanguageDialogViewModel(new SupportedLanguageProvider(), _cultureModifier) { SelectedLanguage = defaultCulture };
        var dialog = new SelectLanguageDialog { DataContext = vm };

        // ShowDialog returns bool?, so both false and null give null; only an explicit true
        // returns the selection.
        return dialog.ShowDialog() != true ? null : vm.SelectedLanguage;
    }
}
