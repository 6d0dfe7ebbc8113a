/*
 * Builds the theme menu for a picker from the provider's themes: one checkable entry per theme,
 * followed by a separator and a manage-themes entry. It keeps the shared active theme pointing at
 * a listed theme and keeps the selected entry's check mark in sync. The provider's list-updated
 * event triggers a full rebuild. A menu selection sets the active theme, then the selection, then
 * raises ThemeSelected. SelectedItem follows the active theme whenever one is set, so active theme
 * changes are re-announced as SelectedItem changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Theming.Properties;
using Theming.Model;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.ViewModel;

namespace Theming.PickerControl
{
    public class ThemePickerViewModel : ViewModelBase, IThemePickerViewModel
    {
        /// <summary>
        /// Raised at the end of SetSelectedTheme, after the active theme and the selection have
        /// both been updated.
        /// </summary>
        public virtual event EventHandler ThemeSelected;

        public ThemePickerViewModel(
            IActiveTheme activeTheme,
            IThemeProvider themeProvider,
            GetManageThemesCommandFunction editThemesCommand
        )
        { 
            _activeTheme = activeTheme ?? throw new ArgumentNullException(nameof(activeTheme)); 
            ThemeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            if (editThemesCommand == null)
            {
                throw new ArgumentNullException(nameof(editThemesCommand));
            }

            // The getter derives from the active theme, so each active theme change is reported as
            // a SelectedItem change.
            _activeTheme.ActiveThemeHasChanged += ((_, __) => OnPropertyChanged(nameof(SelectedItem)));

            // The handler is virtual, so derived pickers choose how the list is rebuilt.
            ThemeProvider.ThemeListUpdated += _themeProvider_ThemeListUpdated;
            // The command delegate is invoked once here. The same entry object is appended again
            // after every full rebuild.
            this._manageThemesCommandMenuItem = new ThemeMenuItemViewModel
            {
                StringVal = UserFacingStrings.IDS_Menu_ManageThemes,
                Command = editThemesCommand()
            };

            // Each Clear and Add is forwarded as a property change; for example, a rebuild with
            // three themes raises six notifications: Clear, three themes, the separator and the
            // manage entry.
            AvailableThemeMenuItems.CollectionChanged += AvailableThemeMenuItems_CollectionChanged;
            // Must run before the selection below, which searches this list.
            PopulateThemeMenuItems();

            // With an active theme, picks the entry holding that exact instance; otherwise picks
            // the first entry.
            SelectedItem = _activeTheme.ActiveTheme != null
                ? AvailableThemeMenuItems.FirstOrDefault(at => at.Theme == _activeTheme.ActiveTheme)
                : AvailableThemeMenuItems.FirstOrDefault();
            // Construction fails rather than leaving the picker with no selection.
            if (SelectedItem == null)
            {
                throw new ArgumentNullException(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Turns item-level changes into a change of the property itself, for bindings that watch
        /// only the property.
        /// </summary>
        private void AvailableThemeMenuItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(nameof(AvailableThemeMenuItems));
        }

        protected virtual void _themeProvider_ThemeListUpdated(object sender, ThemeListUpdatedEventArgs e)
        {
            PopulateThemeMenuItems();
        }

        /// <summary>
        /// The active theme is set first so that, when ThemeSelected fires, the getter already
        /// resolves to the new entry. Setting the field still matters because it drives the check
        /// marks.
        /// </summary>
        protected virtual void SetSelectedTheme(ThemeMenuItemViewModel themeMenuItemViewModel)
        {
            _activeTheme.ActiveTheme = themeMenuItemViewModel.Theme;
            SelectedItem = themeMenuItemViewModel;
            ThemeSelected?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads from the active theme, or from the field the setter writes when no theme is
        /// active; the field also drives check marks.
        /// </summary>
        public virtual ThemeMenuItemViewModel SelectedItem
        {
            // The lookup compares instances, so it returns null if the active theme object is not
            // in the list. The value written by the setter can differ from what is read back.
            get { return _activeTheme.ActiveTheme == null ? _selectedItem : AvailableThemeMenuItems.FirstOrDefault(tmivm => tmivm.Theme == _activeTheme.ActiveTheme); }
            set
            {
                // Check marks are recalculated only when SetProperty reports that the field
                // changed.
                if (SetProperty(ref _selectedItem, value))
                {
                    UpdateCheckedStateOnAvailableThemeMenuItems();
                }
            }
        }

        private ThemeMenuItemViewModel _selectedItem;

        /// <summary>
        /// Only checkable entries, which are the theme entries, are touched; the separator and
        /// manage entry are skipped. Requires a non-null selected entry that has a Theme.
        /// </summary>
        private void UpdateCheckedStateOnAvailableThemeMenuItems()
        {
            foreach (ThemeMenuItemViewModel menuItemViewModel in AvailableThemeMenuItems)
            {
                if (menuItemViewModel.IsCheckable)
                {
                    // Compares ids, so an entry holding a different instance of the same theme is
                    // checked.
                    menuItemViewModel.IsChecked = (menuItemViewModel.Theme.Id == _selectedItem.Theme.Id);
                }
            }
        }

        /// <summary>
        /// Rebuilds clear and refill this same instance. The CollectionChanged handler is attached
        /// to the instance held at construction.
        /// </summary>
        private ObservableCollection<ThemeMenuItemViewModel> _availableThemeMenuItems
            = new ObservableCollection<ThemeMenuItemViewModel>();
        public ObservableCollection<ThemeMenuItemViewModel> AvailableThemeMenuItems
        {
            get { return _availableThemeMenuItems; }
            set { SetProperty(ref _availableThemeMenuItems, value); }
        }

        /// <summary>
        /// Resulting order, for themes A and B: A, B, separator, Manage themes. The trailing
        /// entries are added after the selection is reconciled.
        /// </summary>
        protected virtual void PopulateThemeMenuItems()
        {
            RefreshAvailableThemeMenuItems();

            AvailableThemeMenuItems.Add(_separator);
            AvailableThemeMenuItems.Add(_manageThemesCommandMenuItem);
        }

        /// <summary>
        /// A single separator instance is reused across rebuilds.
        /// </summary>
        private readonly ThemeMenuItemViewModel _separator = new ThemeMenuItemViewModel { IsSeparator = true };

        /// <summary>
        /// Leaves only theme entries. It first makes the active theme refer to a listed instance
        /// and then reconciles the selection.
        /// </summary>
        protected void RefreshAvailableThemeMenuItems()
        {
            AvailableThemeMenuItems.Clear();
            // Entries follow the provider's enumeration order.
            var themes = ThemeProvider.GetAll();

            foreach (var theme in themes)
            {
                // Each entry is new on every rebuild, so entries from earlier builds are never
                // matched by reference.
                AvailableThemeMenuItems.Add(new ThemeMenuItemViewModel
                {
                    StringVal = theme.Name,
                    Theme = theme,
                    SelectionAction = SetSelectedTheme,
                    IsCheckable = true,
                    ShouldEscapeUnderscores = true
                });
            }

            // If the active theme instance is no longer listed, it moves to the listed theme with the
            // same id, else to the first listed theme, or to null when the list is empty.
            if (_activeTheme.ActiveTheme != null && AvailableThemeMenuItems.All(at => at.Theme != _activeTheme.ActiveTheme))
            {
                // For example, after a reload returns fresh instances, the new instance that has
                // the active theme's id becomes active. With ActiveThemeViewModel, this raises
                // ActiveThemeHasChanged.
                _activeTheme.ActiveTheme = (AvailableThemeMenuItems.FirstOrDefault(at => at.Theme.Id == _activeTheme.ActiveTheme.Id)
                    ?? AvailableThemeMenuItems.FirstOrDefault())?.Theme;
            }

            // Runs before the separator and manage entry are added, so with an empty list the
            // fallback finds no entry and the selection becomes null.
            HandleThemeChanges();
        }

        /// <summary>
        /// Rebuilt entries are new objects, so the previous selection is found again by theme id.
        /// If that theme is gone, the first entry is selected instead.
        /// </summary>
        protected virtual void HandleThemeChanges()
        {
            ThemeMenuItemViewModel themeMenuItemViewModel
                = AvailableThemeMenuItems.FirstOrDefault(
                    at => at.Theme?.Id == SelectedItem?.Theme?.Id);

            SelectedItem = themeMenuItemViewModel == null ? AvailableThemeMenuItems.FirstOrDefault() : themeMenuItemViewModel;
        }

        private readonly IActiveTheme _activeTheme;
        /// <summary>
        /// Protected so derived pickers can reach the provider.
        /// </summary>
        protected readonly IThemeProvider ThemeProvider;
        private readonly ThemeMenuItemViewModel _manageThemesCommandMenuItem;

        /// <summary>
        /// Defaults to true; changes are announced through SetProperty.
        /// </summary>
        private bool _shouldShowThemePicker =true;
        public bool ShouldShowThemePicker {
            get => _shouldShowThemePicker; 
            set => SetProperty(ref _shouldShowThemePicker, value); 
        }
    }

    /// <summary>
    /// Exception type for a theme picker that has no view model container.
    /// </summary>
    [Serializable]
    public class ThemePickerWithoutVMContainerException : Exception
    {
        public ThemePickerWithoutVMContainerException() { }

        public ThemePickerWithoutVMContainerException(string message) : base(message) { }

        public ThemePickerWithoutVMContainerException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Returns the message followed directly by the stack trace, without the exception type
        /// name or inner exception.
        /// </summary>
        public override string ToString()
        {
            return Message + StackTrace;
        }
    }
}
