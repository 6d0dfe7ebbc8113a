/*
 * Asks the user for a new theme name and creates a theme under it when the bound command runs. The
 * name is entered in a modal dialog whose input is checked against the current theme names and
 * against characters not allowed in file names. On a non-empty result, the theme factory's
 * CreateRandomTheme builds the theme, the provider registers it, the theme picker selects it and
 * an analytics event is recorded. The validation rules are rebuilt on every run, so they also see
 * themes added since the last one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using NeverTranslateNS;
using Theming.Model;
using Theming.PickerControl;
using WPFCommonControls.ValidationRules;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ValidationRules;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace Theming.ThemeActions
{
    public class CreateNewThemeViewModel : ViewModelBase
    {
        /// <summary>
        /// Upper bound on the name, passed to the dialog as its maximum input length.
        /// </summary>
        private const int _maxThemeNameLength = 24;

        private readonly IThemeProvider _themeProvider;
        private readonly IThemeManagerOwner _themeManagerOwner;
        private readonly IThemeFactory _themeFactory;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IThemeManagerThemePickerViewModel _themeManagerThemePickerViewModel;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;

        public ICommand CreateNewThemeCommand { get; }

        public CreateNewThemeViewModel(IThemeProvider themeProvider,
            IThemeManagerOwner themeManagerOwner,
            IThemeFactory themeFactory,
            IReusableDialogWrapper reusableDialogWrapper,
            IThemeManagerThemePickerViewModel themeManagerThemePickerViewModel,
            IProjectAnalyticsEventTracker projectAnalyticsEventTracker)
        {
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _themeManagerOwner = themeManagerOwner ?? throw new ArgumentNullException(nameof(themeManagerOwner));
            _themeFactory = themeFactory ?? throw new ArgumentNullException(nameof(themeFactory));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _themeManagerThemePickerViewModel = themeManagerThemePickerViewModel ?? throw new ArgumentNullException(nameof(themeManagerThemePickerViewModel));
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
            CreateNewThemeCommand = new RelayCommand(CreateNewTheme);
        }

        /// <summary>
        /// Builds two rules, each with its own localized error message. One rejects a name already
        /// used by a theme; the other rejects characters not allowed in file names.
        /// </summary>
        private IEnumerable<ValidationRule> GetCreateThemeNameValidationRules()
        {
            // Deferred query over GetAll: the names are read when the rule enumerates them, not at
            // this line.
            var existingThemes = _themeProvider.GetAll().Select(theme => theme.Name);
            var collisionErrorMessage = Resources.IDS_Validation_Colliding_Name_Error_Message;
            var collidingNamesValidationRule = new CollisionValidationRule
            {
                CollisionNames = existingThemes,
                ErrorMessage = collisionErrorMessage
            };

            var invalidCharactersErrorMessage = Resources.IDS_Validation_Invalid_Characters;
            var validFilenameRule = new ContainsValidFilenameCharsValidationRule
            {
                ErrorMessage = new ErrorMessageContainer {ErrorMessage = invalidCharactersErrorMessage}
            };

            return new List<ValidationRule>
            {
                collidingNamesValidationRule,
                validFilenameRule
            };
        }

        private void CreateNewTheme()
        {
            var createThemeNameValidationRules = GetCreateThemeNameValidationRules();

            // Shows the name prompt modally, owned by the theme manager window. It starts with
            // empty text and is limited to _maxThemeNameLength characters; the return value is the
            // entered name.
            var themeName = _reusableDialogWrapper.ShowModal(
                _themeManagerOwner.Window,
                Resources.IDS_New_Theme,
                NeverTranslateClass.NeverTranslate("t-NewThemeDialog"),
                Resources.IDS_Theme_Name_Colon,
                createThemeNameValidationRules,
                _maxThemeNameLength,
                string.Empty);
            // A null or empty result means no name was given, so nothing is created, selected or
            // tracked.
            if (!string.IsNullOrEmpty(themeName))
            {
                // The factory receives only the name; the returned theme already carries the Id
                // used for selection below.
                var themeToBeAdded = _themeFactory.CreateRandomTheme(themeName);
                _themeProvider.AddTheme(themeToBeAdded);
                // Selection happens after AddTheme, so the picker is asked for an Id that the
                // provider already holds.
                _themeManagerThemePickerViewModel.SelectTheme(themeToBeAdded.Id);
                _projectAnalyticsEventTracker.NewTheme();
            }
        }
    }
}
