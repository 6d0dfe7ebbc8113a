/*
 * View model for the language picker: it lists the supported cultures, applies the selected one to
 * the application immediately through the culture modifier, and closes the dialog through
 * DialogResult. Chinese is listed as zh-Hans but mapped back to zh-CN whenever it is selected, so
 * the list and the applied culture use different names for the same entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Localization;
using NeverTranslateNS;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace CamtasiaInstallerUI.ViewModel
{
    class SelectLanguageDialogViewModel : ViewModelBase
    {
        private readonly IApplicationCultureModifier _cultureModifier;

        public SelectLanguageDialogViewModel(ISupportedLanguageProvider supportedLanguageProvider, IApplicationCultureModifier cultureModifier)
        {
            // Both dependencies are required; a null argument fails construction with
            // ArgumentNullException.
            if(supportedLanguageProvider == null) throw new ArgumentNullException("supportedLanguageProvider");
            _cultureModifier = cultureModifier ?? throw new ArgumentNullException("cultureModifier");

            // Copied into a new list so the Chinese swap below edits the copy rather than the
            // provider's collection.
            List<CultureInfo> cultureInfos = new List<CultureInfo>(supportedLanguageProvider.GetSupportedLanguages());
            ReplaceModelFriendlyChineseWithUIFriendlyChinese(ref cultureInfos);

            SupportedLanguages = new ObservableCollection<CultureInfo>(cultureInfos);
        }

        private void ReplaceModelFriendlyChineseWithUIFriendlyChinese(ref List<CultureInfo> cultureInfos)
        {
            // Only the first exact, case-sensitive match on the name zh-CN is replaced; without a
            // match the list is unchanged.
            var chineseCultureIndex = cultureInfos.FindIndex((ci =>
                ci.Name.Equals(NeverTranslateClass.NeverTranslate("zh-CN"))));
            if (chineseCultureIndex >= 0)
            {
                cultureInfos[chineseCultureIndex] = CultureInfo.GetCultureInfo(NeverTranslateClass.NeverTranslate("zh-Hans"));
            }
        }

        private CultureInfo ReplaceUIFriendlyChineseWithModelFriendlyChinese(CultureInfo selectedCultureInfo)
        {
            // Inverse of the swap above: zh-Hans returns zh-CN, and every other culture is
            // returned as given. Because its Name is read, this expects a non-null culture.
            if (selectedCultureInfo.Name.Equals(NeverTranslateClass.NeverTranslate("zh-Hans")))
            {
                return CultureInfo.GetCultureInfo(NeverTranslateClass.NeverTranslate("zh-CN"));
            }
            return selectedCultureInfo;
        }

        private void Ok()
        {
            // With no language chosen, the dialog closes with false.
            DialogResult = SelectedLanguage != null;
        }

        public ICommand OkCommand => _okCommand ?? (_okCommand = new RelayCommand(Ok, () => true));

        private void Cancel()
        {
            // Cancel always closes with false, regardless of any selection.
            DialogResult = false;
        }

        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, () => true));

        /// <summary>
        /// Bound to the dialog's DialogCloser: setting it closes the dialog with that result.
        /// </summary>
        public bool? DialogResult
        {
            get => _dialogResult;
            set => SetProperty(ref _dialogResult, value);
        }

        public ObservableCollection<CultureInfo> SupportedLanguages { get; }
        public CultureInfo SelectedLanguage
        {
            get => _selectedLanguage;
            set
            {
                // Changing the selection applies the culture at once, so it is already in effect
                // before Ok or Cancel is chosen.
                var cultureInfo = ReplaceUIFriendlyChineseWithModelFriendlyChinese(value);
                SetProperty(ref _selectedLanguage, cultureInfo);
                // The mapped zh-CN culture, not the listed one, is what gets applied.
                _cultureModifier.SetApplicationCulture(cultureInfo);
            }
        }
        private ICommand _okCommand;
        private ICommand _cancelCommand;
        private CultureInfo _selectedLanguage;
        private bool? _dialogResult;
    }
}
