/*
 * Reports the outcome of theme imports in modal dialogs by listening to the importer's success and
 * failure events, subscribed at construction. On success the dialog is owned by the theme manager
 * window when it exists and is visible, otherwise by the main application window, and offers a
 * button to view the imported theme. Accepting selects that theme in the theme manager's picker
 * and, if the manager was not open, opens it.
 */
using System;
using System.Windows;
using Theming.PickerControl;
using Theming.Properties;

namespace Theming.ThemeActions
{
	public class ThemeImportMediator
	{
		public ThemeImportMediator(IThemeManagerOwner themeManagerWindowOwner, IThemeImporter themeImporter, WPFCommonFiles.Interfaces.IReusableDialogWrapper reusableDialogWrapper,
			IThemeManagerThemePickerViewModel themeManagerThemePickerViewModel, IThemeManagerDisplayer themeManagerDisplayer, WPFCommonFiles.Wrappers.IApplicationMainWindowWrapper applicationMainWindowWrapper)
		{
			_themeManagerWindowOwner = themeManagerWindowOwner ?? throw new ArgumentNullException(nameof(themeManagerWindowOwner));
			_themeImporter = themeImporter ?? throw new ArgumentNullException(nameof(themeImporter));
			_reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
			_themeManagerThemePickerViewModel = themeManagerThemePickerViewModel ?? throw new ArgumentNullException(nameof(themeManagerThemePickerViewModel));
			_themeManagerDisplayer = themeManagerDisplayer ?? throw new ArgumentNullException(nameof(themeManagerDisplayer));
			_applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
			_themeImporter.ImportSucceeded += _themeImporter_ImportSucceeded;
			_themeImporter.ImportFailed += _themeImporter_ImportFailed;

		}

		private void _themeImporter_ImportSucceeded(object sender, ThemeImportEventArgs e)
		{
			// Window is checked for null before IsVisible is read; a hidden manager counts as not
			// open.
			var isThemeManagerOpen = _themeManagerWindowOwner.Window != null && _themeManagerWindowOwner.Window.IsVisible;
			var owner = isThemeManagerOpen ? _themeManagerWindowOwner.Window : _applicationMainWindowWrapper.Window;
			var buttonResult = _reusableDialogWrapper.ShowModal(
				"ObsaDex Camtasia",
				string.Format(UserFacingStrings.IDS_Import_Succeeded, e.ThemeName),
				UserFacingStrings.IDS_View_Theme,
				MessageBoxImage.Asterisk,
				WPFCommonFiles.DataTypes.HelpTopics.Theming,
				owner);
			// On a true result the theme is selected first and the manager is opened afterwards,
			// so the selection is already in place when it appears.
			if (buttonResult)
			{
				_themeManagerThemePickerViewModel.SelectTheme(e.ThemeId);
				if (!isThemeManagerOpen)
				{
					_themeManagerDisplayer.DisplayThemeManagerCommand.Execute(null);
				}
			}
		}

		private void _themeImporter_ImportFailed(object sender, ThemeImportEventArgs e)
		{
			var isThemeManagerOpen = _themeManagerWindowOwner.Window != null && _themeManagerWindowOwner.Window.IsVisible;
			var owner = isThemeManagerOpen ? _themeManagerWindowOwner.Window : _applicationMainWindowWrapper.Window;
			// A failure shows an error naming the theme from the event arguments.
			_reusableDialogWrapper.ShowModal(
				 "ObsaDex Camtasia",
				 string.Format(UserFacingStrings.IDS_Import_Failed, e.ThemeName),
				 MessageBoxImage.Error);

		}

		private readonly IThemeManagerOwner _themeManagerWindowOwner;
		private readonly IThemeImporter _themeImporter;
		private readonly WPFCommonFiles.Interfaces.IReusableDialogWrapper _reusableDialogWrapper;
		private readonly IThemeManagerThemePickerViewModel _themeManagerThemePickerViewModel;
		private readonly IThemeManagerDisplayer _themeManagerDisplayer;
		private readonly WPFCommonFiles.Wrappers.IApplicationMainWindowWrapper _applicationMainWindowWrapper;
	}
}
