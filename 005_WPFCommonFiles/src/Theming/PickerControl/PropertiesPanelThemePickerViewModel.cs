/*
 * Drives a theme dropdown that both shows and changes which theme the theme gate reports as
 * applied to the selected media. Choosing an item serializes its theme and hands the string to the
 * gate. The gate's answers then decide which item is shown, with a fixed "select theme" item as
 * the fallback when no listed theme is applied. UpdateUI re-reads the gate's state, and theme list
 * updates and base-class change notifications re-check the selection. The SelectedItem setter
 * keeps every checkable item's checkmark in step with the selection.
 */
using System;
using System.Linq;
using IThemeGate = WPFCommonFiles.Interfaces.IThemeGate;
using Theming.Model;
using Theming.Model.JsonConversion;
using WPFElementsRes.Properties;

namespace Theming.PickerControl
{
    public class PropertiesPanelThemePickerViewModel : ThemePickerViewModel
    {
        private readonly IThemeGate _themeGate;
        private readonly IThemeSerializer _themeSerializer;
        private readonly IThemePickerVisibilityResolver _themePickerVisibilityResolver;
        /// <summary>
        /// Fallback item with no Theme set; because its Theme is null,
        /// ThemeProvider_ThemeListUpdated returns early while it is selected.
        /// </summary>
        private readonly ThemeMenuItemViewModel _applyThemesMenuItem = new ThemeMenuItemViewModel
        {
            StringVal = Resources.IDS_Menu_Select_Theme,
        };

        private ThemeMenuItemViewModel _selectedItem;

        public override event EventHandler ThemeSelected;

        public PropertiesPanelThemePickerViewModel(IActiveTheme activeTheme,
                                                   IThemeProvider themeProvider,
                                                   GetManageThemesCommandFunction editThemesCommand,
                                                   IThemeGate themeGate,
                                                   IThemeSerializer themeSerializer,
                                                   IThemePickerVisibilityResolver themePickerVisibilityResolver)
            : base(activeTheme, themeProvider, editThemesCommand)
        {
            _themeGate = themeGate ?? throw new ArgumentNullException(nameof(themeGate));
            _themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
            _themePickerVisibilityResolver = themePickerVisibilityResolver ?? throw new ArgumentNullException(nameof(themePickerVisibilityResolver));
            // Each provider list update re-checks with the gate whether the currently selected
            // theme is still applied.
            themeProvider.ThemeListUpdated += ThemeProvider_ThemeListUpdated;

            // FirstOrDefault yields null when the list is empty; UpdateUI later replaces this
            // initial choice with the gate's actual state.
            SelectedItem = AvailableThemeMenuItems.FirstOrDefault();
            ShouldShowThemePicker = _themePickerVisibilityResolver.ShouldShowThemePicker;
        }

        /// <summary>
        /// This handler can only demote the selection to the fallback item; it never promotes a
        /// theme to selected.
        /// </summary>
        private void ThemeProvider_ThemeListUpdated(object sender, ThemeListUpdatedEventArgs e)
        {
            // If this theme is no longer applied, change the state of the dropdown to be "Select Theme"
            if (SelectedItem.Theme == null)
            {
                return;
            }

            // The gate compares against the serialized theme, so the same serializer output is
            // used here as when applying.
            if (!_themeGate.IsThemeAppliedToSelectedMedia(_themeSerializer.SerializeTheme(SelectedItem.Theme)))
            {
                SelectedItem = _applyThemesMenuItem;
            }
        }

        /* When properties panel is loaded, update the UI to show properly selected theme */
        public void UpdateUI()
        {
            // Logic:"If there is no ThemeGlobalsProperty >> select "Select the Theme".,If there is a ThemeGlobalsProperty.ThemeId and the ID was deleted >> Show "Select your theme"., If current Theme name and theme stored in the globals not same then change to "Select Theme"
            var themeGateAppliedTheme = _themeGate.GetAppliedTheme();
            // A value from the gate that does not parse as a Guid goes to the else branch and
            // selects the fallback item.
            if (Guid.TryParse(themeGateAppliedTheme, out var appliedThemeId))
            {
                // Matching by Id means a theme the provider no longer lists finds no item, which
                // selects the fallback.
                var potentialMatchingTheme = AvailableThemeMenuItems.FirstOrDefault(at => at.Theme?.Id == appliedThemeId);

                if (potentialMatchingTheme == null)
                {
                    SelectedItem = _applyThemesMenuItem;
                }
                else
                {
                    // An Id match alone is not enough: the gate must also report the theme's
                    // current serialized form as applied to the selected media before it is shown
                    // as selected.
                    var themeApplied = _themeGate.IsThemeAppliedToSelectedMedia(_themeSerializer.SerializeTheme(potentialMatchingTheme.Theme));
                    SelectedItem = themeApplied ? potentialMatchingTheme : _applyThemesMenuItem;
                }
            }
            else
            {
                SelectedItem = _applyThemesMenuItem;
            }

            // Re-read on every refresh because the resolver's answer can differ for the currently
            // selected media.
            ShouldShowThemePicker = _themePickerVisibilityResolver.ShouldShowThemePicker;
        }

        protected override void SetSelectedTheme(ThemeMenuItemViewModel themeMenuItemViewModel)
        {
            // Setting this right away instead of relying on binding from ActiveTheme so that plugin can make changes immediately
            SelectedItem = themeMenuItemViewModel;
            // The gate receives the theme as a serialized string, the same form passed to
            // IsThemeAppliedToSelectedMedia elsewhere in this class.
            var themeGlobalsJsonString = _themeSerializer.SerializeTheme(themeMenuItemViewModel.Theme);
            _themeGate.ApplyTheme(themeGlobalsJsonString);

            // Raised only after ApplyTheme has been called, so handlers run once the gate has
            // received the theme.
            ThemeSelected?.Invoke(this, EventArgs.Empty);
        }

        public override ThemeMenuItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // The checkmark loop and list notification run only when SetProperty reports a
                // change.
                if (SetProperty(ref _selectedItem, value))
                {
                    foreach (var themeMenuItem in AvailableThemeMenuItems)
                    {
                        if (themeMenuItem.IsCheckable)
                        {
                            // Each checkable item's IsChecked follows whether it equals the new
                            // selection.
                            themeMenuItem.IsChecked = themeMenuItem == _selectedItem;
                        }
                    }

                    // Notifies on the list as well so that bindings on it refresh after the
                    // IsChecked values change in place.
                    OnPropertyChanged(nameof(AvailableThemeMenuItems));
                }
            }
        }

        protected override void HandleThemeChanges()
        {
            // Matching by theme Id rather than by object lets the selection move to the item with
            // that Id in the current list; when nothing matches, the fallback item is selected.
            var selectedTheme = AvailableThemeMenuItems.FirstOrDefault(at => at.Theme?.Id == SelectedItem?.Theme?.Id);

            if (selectedTheme == null)
            {
                SelectedItem = _applyThemesMenuItem;
                return;
            }

            SelectedItem = selectedTheme;
        }
    }
}
