/*
 * Maintains the tool panel's theme menu: a None entry, one entry per theme, a separator and a
 * Manage Themes command entry, in that order. Initialize rebuilds that list, carries the selection
 * over by theme id and refreshes check marks; it runs again on every theme-list update, and the
 * list stays empty until it is first called. User picks and SetThemeToNone both go through
 * SetSelectedItem, the only place that raises SelectedThemeHasChanged.
 */
using System;
using Theming.Model;
using System.Collections.ObjectModel;
using System.Linq;
using WPFCommonViewModel.ViewModel;
using Theming.Properties;

namespace Theming.PickerControl
{
	public class ToolPanelThemePickerViewModel : ViewModelBase, IToolPanelThemePickerViewModel
	{
		public ToolPanelThemePickerViewModel(GetManageThemesCommandFunction manageThemesCommand, GenerateThemeMenuItemsFunction populateThemesFunc, IThemeProvider themeProvider)
		{
			if (manageThemesCommand == null)
			{
				throw new ArgumentNullException(nameof(manageThemesCommand));
			}
			_populateThemesFunc = populateThemesFunc ?? throw new ArgumentNullException(nameof(populateThemesFunc));
			_themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
			_themeProvider.ThemeListUpdated += _themeProvider_ThemeListUpdated;

			// The command function is called once here, and its command is kept for the life of
			// this view model.
			_manageThemesCommandMenuItem = new ThemeMenuItemViewModel
			{
				StringVal = UserFacingStrings.IDS_Menu_ManageThemes,
				Command = manageThemesCommand(),
			};

			// The None entry has no Theme, so picking it reports a null theme to listeners.
			_noneThemeMenuItem = new ThemeMenuItemViewModel
			{
				StringVal = UserFacingStrings.IDS_None,
				SelectionAction = SetSelectedItem,
				IsCheckable = true
			};

			AvailableThemeMenuItems = new ObservableCollection<ThemeMenuItemViewModel>();
		}

		public void Initialize()
		{
			Populate();
			ResetSelectedItem();
			UpdateCheckedStates();
		}

		public ObservableCollection<ThemeMenuItemViewModel> AvailableThemeMenuItems { get; }

		public event EventHandler<SelectedThemeEventArgs> SelectedThemeHasChanged;

		private void _themeProvider_ThemeListUpdated(object sender, ThemeListUpdatedEventArgs e)
		{
			Initialize();
		}

		public bool ShouldShowThemePicker
		{
			get
			{
				return _shouldShowThemePicker;
			}
			set
			{
				SetProperty(ref _shouldShowThemePicker, value);
			}
		}

		private void SetSelectedItem(ThemeMenuItemViewModel themeMenuItemViewModel)
		{
			SelectedItem = themeMenuItemViewModel;
			UpdateCheckedStates();
			SelectedThemeHasChanged?.Invoke(this, new SelectedThemeEventArgs { Theme = SelectedItem.Theme });
		}

		public void SetThemeToNone()
		{
			SetSelectedItem(_noneThemeMenuItem);
		}

		private void Populate()
		{
			AvailableThemeMenuItems.Clear();
			// The None, separator and command entries are the same objects on every rebuild; only
			// the theme entries come from the delegate.
			AvailableThemeMenuItems.Add(_noneThemeMenuItem);
			var itemsViewModel = _populateThemesFunc(SetSelectedItem);
			foreach (var itemViewModel in itemsViewModel)
			{
				AvailableThemeMenuItems.Add(itemViewModel);
			}

			//Add the separator and the Manage Themes Menu Item
			AvailableThemeMenuItems.Add(_separator);
			AvailableThemeMenuItems.Add(_manageThemesCommandMenuItem);
		}

		private void ResetSelectedItem()
		{
			// Because theme entries may be new objects, the old selection is mapped by theme id.
			// Example: with None selected, its null id matches the first entry whose Theme is
			// null, which is None itself; a theme that was removed finds no match, so the first
			// entry, None, is selected.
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
			foreach (var menuItem in AvailableThemeMenuItems)
			{
				if (menuItem.IsCheckable)
				{
					menuItem.IsChecked = menuItem == SelectedItem;
				}
			}
			OnPropertyChanged(nameof(AvailableThemeMenuItems));
		}

		public ThemeMenuItemViewModel SelectedItem
		{
			get
			{
				return _selectedItem;
			}
			set
			{
				SetProperty(ref _selectedItem, value);
			}
		}

		private readonly ThemeMenuItemViewModel _noneThemeMenuItem;
		private readonly ThemeMenuItemViewModel _separator = new ThemeMenuItemViewModel
		{
			IsSeparator = true
		};
		private readonly ThemeMenuItemViewModel _manageThemesCommandMenuItem;
		private readonly GenerateThemeMenuItemsFunction _populateThemesFunc;
		private readonly IThemeProvider _themeProvider;
		private bool _shouldShowThemePicker;
		private ThemeMenuItemViewModel _selectedItem;
	}
}
