/*
 * Keeps a theme picker's selection in step with the theme applied to the selected media, and
 * applies a theme when the user picks one. Selection changes arrive from several sides: a
 * media-properties change event, a theme-list update, and the base class's hooks for user
 * selection and theme changes. Each path ends by assigning SelectedItem, whose setter re-checks
 * the checkable menu items and raises change notifications. When a listed theme cannot be
 * confirmed as applied, the picker falls back to a prompt item built here.
 */
using System;
using System.Linq;
using ObsaDex.ExtensibilityFramework.Camtasia;
using Theming.Model;
using Theming.Model.JsonConversion;
using Theming.Properties;
using WPFCommonFiles.Interfaces;

namespace Theming.PickerControl
{
    public class PropertiesPanelThemePickerViewModel : ThemePickerViewModel
	{
		public PropertiesPanelThemePickerViewModel(IActiveTheme activeTheme, IThemeProvider themeProvider, GetManageThemesCommandFunction editThemesCommand,
			IThemeGate themeGate, IThemeSerializer themeSerializer, IThemePickerVisibilityResolver themePickerVisibilityResolver, IPropertiesPanel propertiesGate) : base(activeTheme, themeProvider, editThemesCommand)
		{
			_themeGate = themeGate ?? throw new ArgumentNullException(nameof(themeGate));
			_propertiesGate = propertiesGate ?? throw new ArgumentNullException(nameof(propertiesGate));
			_propertiesGate.ThemeMediaPropertiesChanged += _themeStateAppContext_ThemeMediaPropertiesChanged;
			_themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
			_themePickerVisibilityResolver = themePickerVisibilityResolver ?? throw new ArgumentNullException(nameof(themePickerVisibilityResolver));

            themeProvider.ThemeListUpdated += ThemeProvider_ThemeListUpdated;

            // Starts on the first menu item the base class supplies; visibility is read once here
            // and again on each media-properties change.
            SelectedItem = AvailableThemeMenuItems.FirstOrDefault();
			ShouldShowThemePicker = _themePickerVisibilityResolver.ShouldShowThemePicker;
		}

	    private void ThemeProvider_ThemeListUpdated(object sender,
	        ThemeListUpdatedEventArgs e)
	    {
	        if (SelectedItem.Theme == null)
	        {
	            return; //manually selected theme "none", no changes needed
	        }

	        //check whether this media-properties theme selection is still valid
	        //re-query state for applied themes if validity of this selection is affected
	        var currentThemeIsStillValid = _themeGate.IsThemeAppliedToSelectedMedia(_themeSerializer.SerializeTheme(SelectedItem.Theme));
	        if (!currentThemeIsStillValid)
	        {
	            SelectedItem = _applyThemesMenuItem;
	        }

	    }

	    /// <summary>
	    /// Prompt item shown when no listed theme is confirmed as applied to the selected media; it
	    /// carries only display text and no Theme.
	    /// </summary>
	    private readonly ThemeMenuItemViewModel _applyThemesMenuItem = new ThemeMenuItemViewModel
	    {
            StringVal = UserFacingStrings.IDS_Menu_Select_Theme
        };



        public override event EventHandler ThemeSelected;

		private void _themeStateAppContext_ThemeMediaPropertiesChanged(object sender, ThemeChangedEventArgs e)
		{
			// An empty or missing id means the media reports no theme, so the prompt is shown.
			if (string.IsNullOrEmpty(e.Id))
			{
				SelectedItem = _applyThemesMenuItem;
			}
			else
			{
				// The id arrives as text and is matched against each listed theme's Guid; a theme
				// is selected only when it is both listed and reported as applied, otherwise the
				// prompt item is used.
				Guid.TryParse(e.Id, out var themeId);
				var foundThemeMenuItem = AvailableThemeMenuItems.FirstOrDefault(at => (at.Theme?.Id) == themeId);
				if (foundThemeMenuItem != null)
				{
					var themeIsApplied = _themeGate.IsThemeAppliedToSelectedMedia(_themeSerializer.SerializeTheme(foundThemeMenuItem.Theme));
					SelectedItem = themeIsApplied ? foundThemeMenuItem : _applyThemesMenuItem;
				}
				else
				{
					SelectedItem = _applyThemesMenuItem;
				}
			}
			ShouldShowThemePicker = _themePickerVisibilityResolver.ShouldShowThemePicker;
		}

		protected override void SetSelectedTheme(ThemeMenuItemViewModel themeMenuItemViewModel)
		{
			// The selection is recorded before the theme is applied, and ThemeSelected is raised
			// only after ApplyTheme returns, so listeners see the new selection.
			SelectedItem = themeMenuItemViewModel;
			var themeString = _themeSerializer.SerializeTheme(themeMenuItemViewModel.Theme);
			_themeGate.ApplyTheme(themeString);
			ThemeSelected?.Invoke(this, EventArgs.Empty);
		}

		public override ThemeMenuItemViewModel SelectedItem
		{
			get
			{
				return _selectedItem;
			}
			set
			{
				// Check marks and the collection notification are refreshed only when SetProperty
				// reports a change, and only checkable items have IsChecked touched.
				if (SetProperty(ref _selectedItem, value))
				{
					foreach (var menuItem in AvailableThemeMenuItems)
					{
						if (menuItem.IsCheckable)
						{
							menuItem.IsChecked = menuItem == _selectedItem;
						}
					}
					OnPropertyChanged(nameof(AvailableThemeMenuItems));
				}
			}
		}

	    protected override void HandleThemeChanges()
	    {
	        // Matches by theme id rather than by reference, so a different item object for the
	        // same theme takes over the selection; when nothing matches, the prompt item is shown.
	        var foundThemeMenuItem =
                AvailableThemeMenuItems.FirstOrDefault(
	                at =>
	                    (at.Theme?.Id) == (SelectedItem?.Theme?.Id));

	        if (foundThemeMenuItem == null)
	        {
	            SelectedItem = _applyThemesMenuItem;
	        }
	        else
	        {
	            SelectedItem = foundThemeMenuItem;
	        }
	    }

	    private readonly IThemeGate _themeGate;
		private readonly IPropertiesPanel _propertiesGate;
		private readonly IThemeSerializer _themeSerializer;
		private readonly IThemePickerVisibilityResolver _themePickerVisibilityResolver;
		private ThemeMenuItemViewModel _selectedItem;
	}
}
