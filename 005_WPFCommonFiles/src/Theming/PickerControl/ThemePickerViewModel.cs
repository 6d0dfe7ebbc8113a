/*
 * Keeps a menu of the provider's themes, followed by a separator and a manage-themes entry, in
 * step with the shared active theme. Every ThemeListUpdated rebuilds the list: theme items are
 * recreated, the active theme moves to a matching reloaded theme, the selection and check marks
 * are re-resolved by Id, and the two fixed entries are appended again. Choosing an item writes the
 * active theme before the selection, and SelectedItem reads back from the active theme whenever
 * one is set.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Theming.Model;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace Theming.PickerControl
{
    public class ThemePickerViewModel : ViewModelBase, IThemePickerViewModel
    {
        private readonly IActiveTheme _activeTheme;
        private readonly ThemeMenuItemViewModel _manageThemesCommandMenuItem;
        private readonly ThemeMenuItemViewModel _separator = new ThemeMenuItemViewModel { IsSeparator = true };
        private ThemeMenuItemViewModel _selectedItem;
        protected IThemeProvider ThemeProvider { get; }

        public ThemePickerViewModel(IActiveTheme activeTheme, IThemeProvider themeProvider, GetManageThemesCommandFunction editThemesCommand)
        {
            _activeTheme = activeTheme ?? throw new ArgumentNullException(nameof(activeTheme));
            ThemeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            if (editThemesCommand == null)
            {
                throw new ArgumentNullException(nameof(editThemesCommand));
            }
    
            // SelectedItem is derived from the active theme, so a change made elsewhere must
            // re-notify bindings even though the field is untouched.
            _activeTheme.ActiveThemeHasChanged += (_, _) => OnPropertyChanged(nameof(SelectedItem));
            ThemeProvider.ThemeListUpdated += _themeProvider_ThemeListUpdated;

            // The command function is called once; the same entry instance is re-added after every
            // rebuild.
            _manageThemesCommandMenuItem = new ThemeMenuItemViewModel
            {
                StringVal = Resources.IDS_Menu_ManageThemes,
                Command = editThemesCommand()
            };
            // From here on, every Clear and Add, including those of the first population, raises a
            // change notification for the collection property.
            AvailableThemeMenuItems.CollectionChanged += AvailableThemeMenuItems_CollectionChanged;
            PopulateThemeMenuItems();
            // By now the active theme, if set, has been reconciled with the list; with no active
            // theme and no themes, FirstOrDefault lands on the separator.
            SelectedItem = _activeTheme.ActiveTheme != null ? 
                AvailableThemeMenuItems.FirstOrDefault(at => at.Theme == _activeTheme.ActiveTheme) : 
                AvailableThemeMenuItems.FirstOrDefault();
            // Construction fails with ArgumentException when no item could be chosen.
            if (SelectedItem == null)
            {
                throw new ArgumentException(nameof(SelectedItem));
            }
        }

        private void AvailableThemeMenuItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(nameof(AvailableThemeMenuItems));
        }

        /// <summary>
        /// Overridable; the base version rebuilds the whole menu.
        /// </summary>
        protected virtual void _themeProvider_ThemeListUpdated(object sender, ThemeListUpdatedEventArgs e)
        {
            PopulateThemeMenuItems();
        }
        /// <summary>
        /// The active theme is written first so the SelectedItem getter already resolves to the new
        /// item. Setting SelectedItem then stores the field and refreshes check marks before
        /// ThemeSelected is raised.
        /// </summary>
        protected virtual void SetSelectedTheme(ThemeMenuItemViewModel themeMenuItemViewModel)
        {
            _activeTheme.ActiveTheme = themeMenuItemViewModel.Theme;
            SelectedItem = themeMenuItemViewModel;
            ThemeSelected?.Invoke(this, EventArgs.Empty);
        }


        public virtual event EventHandler ThemeSelected;

        public ObservableCollection<ThemeMenuItemViewModel> AvailableThemeMenuItems { get; } = new ObservableCollection<ThemeMenuItemViewModel>();

        public virtual ThemeMenuItemViewModel SelectedItem
        {
            // The getter reflects the active theme, or the stored field when no theme is active;
            // the field also drives check marks.
            get => _activeTheme.ActiveTheme == null ? _selectedItem : AvailableThemeMenuItems.FirstOrDefault(tmivm => tmivm.Theme == _activeTheme.ActiveTheme);
            // Check marks are refreshed only when SetProperty returns true.
            set
            {
                if (SetProperty(ref _selectedItem, value))
                {
                    UpdateCheckedStateOnAvailableThemeMenuItems();
                }
            }
        }

        /// <summary>
        /// Compares by Id, not by object, so a reloaded theme that keeps its Id stays checked. This
        /// needs a non-null _selectedItem with a Theme whenever a checkable item exists.
        /// </summary>
        private void UpdateCheckedStateOnAvailableThemeMenuItems()
        {
            foreach (ThemeMenuItemViewModel tmivm in AvailableThemeMenuItems)
            {
                if (tmivm.IsCheckable)
                {
                    tmivm.IsChecked = tmivm.Theme.Id == _selectedItem.Theme.Id;
                }
            }
        }

        /// <summary>
        /// The fixed separator and manage entries are appended after the refresh, so
        /// HandleThemeChanges only ever sees theme items.
        /// </summary>
        private void PopulateThemeMenuItems()
        {
            RefreshAvailableThemeMenuItems();

            AvailableThemeMenuItems.Add(_separator);
            AvailableThemeMenuItems.Add(_manageThemesCommandMenuItem);
        }

        /// <summary>
        /// Builds fresh item view models for each theme, each routing selection back to
        /// SetSelectedTheme.
        /// </summary>
        protected void RefreshAvailableThemeMenuItems()
        {
            AvailableThemeMenuItems.Clear();

            foreach (ITheme theme in ThemeProvider.GetAll())
            {
                AvailableThemeMenuItems.Add(new ThemeMenuItemViewModel
                {
                    StringVal = theme.Name,
                    Theme = theme,
                    SelectionAction = SetSelectedTheme,
                    IsCheckable = true,
                    ShouldEscapeUnderscores = true
                });
            }

            // If the active theme object vanished from the list, switch to the reloaded theme with
            // the same Id, else fall back to the first theme, or null when the list is empty.
            if (_activeTheme.ActiveTheme != null && !AvailableThemeMenuItems.Any(at => at.Theme == _activeTheme.ActiveTheme))
            {
                _activeTheme.ActiveTheme = AvailableThemeMenuItems.FirstOrDefault(at => at.Theme.Id == _activeTheme.ActiveTheme.Id)?.Theme
                    ?? AvailableThemeMenuItems.FirstOrDefault()?.Theme;
            }

            HandleThemeChanges();
        }

        protected virtual void HandleThemeChanges()
        {
            // Matches the previous selection to the rebuilt items by Id, because Clear discarded
            // the old item objects. Example: with themes Id 1 and Id 2 and Id 2 selected, a
            // rebuild reselects the new Id 2 item; if Id 2 is gone, the first theme item is
            // chosen, or null when there are no themes.
            ThemeMenuItemViewModel newSelectedItem = AvailableThemeMenuItems.FirstOrDefault(at => at.Theme?.Id == SelectedItem?.Theme?.Id);
            SelectedItem = newSelectedItem ?? AvailableThemeMenuItems.FirstOrDefault();
        }

        private bool _shouldShowThemePicker = true;

        /// <summary>
        /// Defaults to true here; this class never changes it.
        /// </summary>
        public bool ShouldShowThemePicker
        {
            get => _shouldShowThemePicker;
            set => SetProperty(ref _shouldShowThemePicker, value);
        }
    }
}
