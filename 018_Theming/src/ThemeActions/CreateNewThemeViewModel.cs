/*
 * Runs the "new theme" action. The command opens a modal name prompt over the theme manager's
 * window, with a rule that rejects names already used by existing themes. On a non-empty answer it
 * builds a randomized theme, registers it with the provider, selects it in the picker and records
 * an analytics event. The collision names are gathered again on each run, so themes added after
 * construction are also covered.
 */
using Theming.Model;
using Theming.PickerControl;
using Theming.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCommonControls.ValidationRules;
using WPFCommonFiles;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Theming.ThemeActions
{
    public class CreateNewThemeViewModel : ViewModelBase, IThemeModifyActionsViewModel
    {
        /// <summary>
        /// Passed to the name dialog as its length limit.
        /// </summary>
        private const int _maxThemeNameLength = 24;
        private readonly IThemeProvider _themeProvider;
        private readonly IThemeManagerOwner _themeManagerOwner;
        private readonly IThemeFactory _themeFactory;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IThemeManagerThemePickerViewModel _themeManagerThemePickerViewModel;
        private readonly IProjectAnalyticsEventTracker _projectAnalyticsEventTracker;

        public ICommand CreateNewThemeCommand { get; }

        public CreateNewThemeViewModel(IThemeProvider themeProvider, IThemeManagerOwner themeManagerOwner, IThemeFactory themeFactory, IReusableDialogWrapper reusableDialogWrapper, IThemeManagerThemePickerViewModel themeManagerThemePickerViewModel, IProjectAnalyticsEventTracker projectAnalyticsEventTracker)
        {
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _themeManagerOwner = themeManagerOwner ?? throw new ArgumentNullException(nameof(themeManagerOwner));
            _themeFactory = themeFactory ?? throw new ArgumentNullException(nameof(themeFactory));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _themeManagerThemePickerViewModel = themeManagerThemePickerViewModel ?? throw new ArgumentNullException(nameof(themeManagerThemePickerViewModel));
            _projectAnalyticsEventTracker = projectAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(projectAnalyticsEventTracker));
            CreateNewThemeCommand = new RelayCommand(CreateNewTheme);
        }

        private IEnumerable<ValidationRule> GetCreateThemeNameValidationRules()
        {
            // GetAll is called now, but the projection to names is deferred and runs whenever the
            // rule enumerates CollisionNames.
            var collisionNames = from theme in _themeProvider.GetAll()
                                      select theme.Name;
            var collisionValidationRule = new CollisionValidationRule
            {
                CollisionNames = collisionNames,
                ErrorMessage = UserFacingStrings.IDS_Validation_Colliding_Name_Error_Message
            };
            return new List<ValidationRule>() { collisionValidationRule };
        }

        private void CreateNewTheme()
        {
            var validationRules = GetCreateThemeNameValidationRules();
            var result = _reusableDialogWrapper.ShowModal(_themeManagerOwner.Window, UserFacingStrings.IDS_New_Theme, UserFacingStrings.IDS_Theme_Name_Colon, validationRules, _maxThemeNameLength, string.Empty);
            // A null or empty result creates nothing and records no event.
            if (!string.IsNullOrEmpty(result))
            {
                // The theme is added to the provider before it is selected by Id, so the picker is
                // asked for a theme the provider already holds.
                var theme = _themeFactory.CreateRandomTheme(result);
                _themeProvider.AddTheme(theme);
                _themeManagerThemePickerViewModel.SelectTheme(theme.Id);
                _projectAnalyticsEventTracker.NewTheme();
            }
        }
    }
}
