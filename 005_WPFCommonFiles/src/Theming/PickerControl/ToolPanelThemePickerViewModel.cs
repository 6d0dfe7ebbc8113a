/*
 * Drives a tool-panel theme menu: a checkable None entry, then items made by an injected function,
 * then a separator and a manage-themes entry. The menu stays empty until Initialize runs, and
 * Initialize runs again on every ThemeListUpdated. Each pass rebuilds the list, maps the selection
 * onto the new items by Theme Id, then sets check marks by object identity.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace Theming.PickerControl
{
    public class ToolPanelThemePickerViewModel : ViewModelBase, IToolPanelThemePickerViewModel
    {
        private readonly ThemeMenuItemViewModel _noneThemeMenuItem;
        private readonly ThemeMenuItemViewModel _manageThemesCommandMenuItem;
        private readonly GenerateThemeMenuItemsFunction _populateThemesFunc;
        private readonly IThemeProvider _themeProvider;

        public ToolPanelThemePickerViewModel(GetManageThemesCommandFunction manageThemesCommand, GenerateThemeMenuItemsFunction populateThemesFunc, IThemeProvider themeProvider)
        {
            if (manageThemesCommand == null)
            {
                throw new ArgumentNullException(nameof(manageThemesCommand));
            }
            _populateThemesFunc = populateThemesFunc ?? throw new ArgumentNullException(nameof(populateThemesFunc));
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _themeProvider.ThemeListUpdated += _themeProvider_ThemeListUpdated;

            _manageThemesCommandMenuItem = new ThemeMenuItemViewModel
            {
                StringVal = Resources.IDS_Menu_ManageThemes,
                Command = manageThemesCommand()
            };
            // The None entry has no Theme and is kept across rebuilds as the same object.
            _noneThemeMenuItem = new ThemeMenuItemViewModel
            {
                StringVal = Resources.IDS_None,
                SelectionAction = SetSelectedItem,
                IsCheckable = true
            };
        }

        /// <summary>
        /// Order matters: check marks compare objects, so they are set only after ResetSelectedItem
        /// has swapped in an item from the rebuilt list.
        /// </summary>
        public void Initialize()
        {
            Populate();
            ResetSelectedItem();
            UpdateCheckedStates();
        }

        public event EventHandler<SelectedThemeEventArgs> SelectedThemeHasChanged;

        private readonly ThemeMenuItemViewModel _separator = new ThemeMenuItemViewModel { IsSeparator = true };
        public ObservableCollection<ThemeMenuItemViewModel> AvailableThemeMenuItems { get; } = new ObservableCollection<ThemeMenuItemViewModel>();

        private void _themeProvider_ThemeListUpdated(object sender, ThemeListUpdatedEventArgs e)
        {
            Initialize();
        }

        private bool _shouldShowThemePicker;
        public bool ShouldShowThemePicker
        {
            get => _shouldShowThemePicker;
            set => SetProperty(ref _shouldShowThemePicker, value);
        }

        private ThemeMenuItemViewModel _selectedItem;

        /// <summary>
        /// Setting this directly neither updates check marks nor raises SelectedThemeHasChanged;
        /// SetSelectedItem does both.
        /// </summary>
        public ThemeMenuItemViewModel SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        /// <summary>
        /// Set on the None entry and handed to the populate function as the selection callback; the
        /// event carries a null Theme when None is picked.
        /// </summary>
        private void SetSelectedItem(ThemeMenuItemViewModel themeMenuItemViewModel)
        {
            SelectedItem = themeMenuItemViewModel;
            UpdateCheckedStates();
            SelectedThemeHasChanged?.Invoke(this, new SelectedThemeEventArgs { Theme = SelectedItem.Theme });
        }

        /// <summary>
        /// Takes the same path as a menu pick, so subscribers are told, with a null Theme.
        /// </summary>
        public void SetThemeToNone()
        {
            SetSelectedItem(_noneThemeMenuItem);
        }

        private void Populate()
        {
            AvailableThemeMenuItems.Clear();

            AvailableThemeMenuItems.Add(_noneThemeMenuItem);
            foreach (ThemeMenuItemViewModel themeMenuItemViewModel in _populateThemesFunc(SetSelectedItem))
            {
                AvailableThemeMenuItems.Add(themeMenuItemViewModel);
            }

            AvailableThemeMenuItems.Add(_separator);
            AvailableThemeMenuItems.Add(_manageThemesCommandMenuItem);
        }

        /// <summary>
        /// Falls back to the first entry, None, when nothing is selected or the selected Theme Id
        /// is gone. A None selection matches None first, since None precedes the other null-Theme
        /// entries. Example: Id 7 still listed gives the new Id 7 item; Id 7 removed gives None,
        /// without raising SelectedThemeHasChanged.
        /// </summary>
        private void ResetSelectedItem()
        {
            if (SelectedItem == null || AvailableThemeMenuItems.FirstOrDefault(t => t.Theme?.Id == SelectedItem.Theme?.Id) == null)
            {
                SelectedItem = AvailableThemeMenuItems.FirstOrDefault();
            }
            else
            {
                SelectedItem = AvailableThemeMenuItems.FirstOrDefault(t => t.Theme?.Id == SelectedItem.Theme?.Id);
            }
        }

        private void UpdateCheckedStates()
        {
            foreach (ThemeMenuItemViewModel themeMenuItemViewModel in AvailableThemeMenuItems)
            {
                if (themeMenuItemViewModel.IsCheckable)
                {
                    themeMenuItemViewModel.IsChecked = themeMenuItemViewModel == SelectedItem;
                }
            }

            // Raised explicitly so bindings re-read the items after their IsChecked values change.
            OnPropertyChanged(nameof(AvailableThemeMenuItems));
        }
    }
}
