/*
 * Backs the theme manager's rename, delete, export and import commands, each acting on the theme
 * selected in the theme manager's picker. Rename and delete confirm through modal dialogs owned by
 * the theme manager window and then change the theme provider; export and import run a file dialog
 * and then an asynchronous exporter or importer call. The menu headers embed the selected theme's
 * name and are re-raised whenever the picker reports a new selection. Delete is offered only while
 * more than one theme exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCommonControls.ValidationRules;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Wrappers;
using WPFSharedFiles.Dialogs;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using Theming.PickerControl;
using Theming.Properties;

namespace Theming.ThemeActions
{
	public class ThemeModifyActionsViewModel : ViewModelBase, IThemeModifyActionsViewModel
	{
		public ThemeModifyActionsViewModel(
			IThemeProvider themeProvider, IReusableDialogWrapper reusableDialogWrapper, IThemeManagerOwner themeManagerOwner, IThemeManagerThemePickerViewModel themeManagerThemePickerViewModel,
			IThemeExporter themeExporter, IThemeImporter themeImporter, IExportedAnalyticsEventTracker exportedAnalyticsEventTracker, ISaveFileDialogWrapper saveFileDialogWrapper,
			IOpenFileDialogWrapper openFileDialogWrapper, IImportConflictResolverFactory importConflictResolverFactory, IImportedAnalyticsEventTracker importedAnalyticsEventTracker)
		{
			_themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
			_themeManagerOwner = themeManagerOwner ?? throw new ArgumentNullException(nameof(themeManagerOwner));
			_reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
			_themeManagerThemePickerViewModel = themeManagerThemePickerViewModel ?? throw new ArgumentNullException(nameof(themeManagerThemePickerViewModel));
			_themeExporter = themeExporter ?? throw new ArgumentNullException(nameof(themeExporter));
			_themeImporter = themeImporter ?? throw new ArgumentNullException(nameof(themeImporter));
			_exportedAnalyticsEventTracker = exportedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(exportedAnalyticsEventTracker));
			_saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
			_openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
			_importConflictResolverFactory = importConflictResolverFactory ?? throw new ArgumentNullException(nameof(importConflictResolverFactory));
			_importedAnalyticsEventTracker = importedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(importedAnalyticsEventTracker));

			// Header properties are computed on read, so this handler raising their change
			// notifications is what lets bound menus show a newly selected name.
			_themeManagerThemePickerViewModel.SelectedThemeHasChanged += _themeManagerThemePickerViewModel_SelectedThemeHasChanged;
			RenameThemeCommand = new RelayCommand(RenameTheme);
			DeleteThemeCommand = new RelayCommand(DeleteTheme, CanDeleteTheme);
			ExportThemeCommand = new RelayCommand(ExportTheme);
			ImportThemeCommand = new RelayCommand(ImportTheme);
		}
		public ICommand RenameThemeCommand { get; }

		public ICommand DeleteThemeCommand { get; }

		public ICommand ImportThemeCommand { get; }

		public ICommand ExportThemeCommand { get; }

		public string RenameThemeHeader
		{
			get
			{
				// Reads through SelectedItem.Theme, so a theme must be selected whenever a header
				// is read.
				return String.Format(UserFacingStrings.IDS_Menu_Rename_Theme, _themeManagerThemePickerViewModel.SelectedItem.Theme.Name);
			}
		}

		public string DeleteThemeHeader
		{
			get
			{
				return String.Format(UserFacingStrings.IDS_Menu_Delete_Theme, _themeManagerThemePickerViewModel.SelectedItem.Theme.Name);
			}
		}

		public string ExportThemeHeader
		{
			get
			{
				return String.Format(UserFacingStrings.IDS_Menu_Export_Theme, _themeManagerThemePickerViewModel.SelectedItem.Theme.Name);
			}
		}

		private void RenameTheme()
		{
			var validationRules = GetRenameThemeNameValidationRules();
			var originalName = _themeManagerThemePickerViewModel.SelectedItem.Theme.Name;
			// The dialog starts from the current name and validates against the colliding-name
			// rule and a limit of _maxThemeNameLength characters.
			var themeName = _reusableDialogWrapper.ShowModal(_themeManagerOwner.Window, UserFacingStrings.IDS_Rename_Theme, UserFacingStrings.IDS_Theme_Name_Colon, validationRules, _maxThemeNameLength, originalName);
			// A null or empty result, or the unchanged name, leaves the theme untouched; otherwise
			// the theme is renamed in place and the provider is asked to update changed themes.
			if (!string.IsNullOrEmpty(themeName) && originalName != themeName)
			{
				_themeManagerThemePickerViewModel.SelectedItem.Theme.Name = themeName;
				_themeProvider.UpdateAllChangedThemes();
			}
		}

		private IEnumerable<ValidationRule> GetRenameThemeNameValidationRules()
		{
			// The selected theme is excluded by reference, so keeping its own name is no
			// collision; the query is lazy and is evaluated each time CollisionNames is
			// enumerated.
			var collidingNames = _themeProvider.GetAll()
				.Where(theme => theme != _themeManagerThemePickerViewModel.SelectedItem.Theme).Select(theme => theme.Name);
			var collisionValidationRule =
				new CollisionValidationRule
				{
					CollisionNames = collidingNames,
					ErrorMessage = UserFacingStrings.IDS_Validation_Colliding_Name_Error_Message
				};
			return new List<ValidationRule> { collisionValidationRule };
		}

		private bool CanDeleteTheme()
		{
			// Example: with two themes the count is 2 and delete is allowed; with one it is 1 and
			// delete is refused, so the last theme cannot be removed here.
			return _themeProvider.GetAll().ToList().Count > 1;
		}

		private void DeleteTheme()
		{
			var message = string.Format(UserFacingStrings.IDS_Delete_Theme_Confirmation_Message, _themeManagerThemePickerViewModel.SelectedItem.Theme.Name);
			var buttonResult = _reusableDialogWrapper.ShowModal(
				_themeManagerOwner.Window,
				UserFacingStrings.IDS_Delete_Theme,
				UserFacingStrings.IDS_Delete,
				UserFacingStrings.IDS_Cancel,
				message);

			if (buttonResult)
			{
				_themeProvider.RemoveTheme(_themeManagerThemePickerViewModel.SelectedItem.Theme);
			}
		}

		private void _themeManagerThemePickerViewModel_SelectedThemeHasChanged(object sender, SelectedThemeEventArgs e)
		{
			OnPropertyChanged(nameof(RenameThemeHeader));
			OnPropertyChanged(nameof(DeleteThemeHeader));
			OnPropertyChanged(nameof(ExportThemeHeader));
		}

		/// <summary>
		/// Async void, so an exception from the export must be caught here; the catch covers both
		/// the awaited export and the analytics call.
		/// </summary>
		private async void ExportTheme()
		{
			// A new dialog is created on every export, and its file name defaults to the selected
			// theme's name.
			_saveFileDialogWrapper.CreateFileDialog();
			_saveFileDialogWrapper.Title = UserFacingStrings.IDS_Export_Theme;
			_saveFileDialogWrapper.Filter = GetThemeZipFileFilter();
			_saveFileDialogWrapper.FileName = _themeManagerThemePickerViewModel.SelectedItem.Theme.Name;
			if (_saveFileDialogWrapper.ShowDialog())
			{
				try
				{
					// The result of Copy() on the selected theme, wrapped in a one-item list, goes
					// to the exporter, and the export is counted only after it completes without
					// throwing.
					await _themeExporter.ExportAsync(new List<Model.ITheme> { _themeManagerThemePickerViewModel.SelectedItem.Theme.Copy() }, _saveFileDialogWrapper.FileName);
					_exportedAnalyticsEventTracker.ExportedTheme();
				}
				catch
				{
					_reusableDialogWrapper.ShowModal(
						"ObsaDex Camtasia",
						string.Format(UserFacingStrings.IDS_Export_Theme_Failed, _themeManagerThemePickerViewModel.SelectedItem.Theme.Name),
						MessageBoxImage.Error);
				}
			}
		}

		/// <summary>
		/// Success and failure are reported through the importer's events; an exception the
		/// importer lets through is reported here, since the method is async void.
		/// </summary>
		private async void ImportTheme()
		{
			// The open dialog allows a single file and uses the same theme-file filter as export.
			_openFileDialogWrapper.CreateFileDialog();
			_openFileDialogWrapper.Filter = GetThemeZipFileFilter();
			_openFileDialogWrapper.Multiselect = false;
			_openFileDialogWrapper.Title = UserFacingStrings.IDS_Import_Theme;
			if (_openFileDialogWrapper.ShowDialog())
			{
				try
				{
					// A conflict resolver is created for each import.
					await _themeImporter.ImportThemeFileAsync(_openFileDialogWrapper.FileName, _importConflictResolverFactory.Create(false, false));
				}
				catch
				{
					// This error names the chosen file, whereas ThemeImportMediator reports the
					// importer's failure event with the theme name.
					_reusableDialogWrapper.ShowModal(
						"ObsaDex Camtasia",
						string.Format(UserFacingStrings.IDS_Import_Failed, _openFileDialogWrapper.FileName),
						MessageBoxImage.Error);
				}
			}
		}

		private string GetThemeZipFileFilter()
		{
			// Formats the filter resource with a display label and the theme-file extension
			// pattern; export and import share it.
			return String.Format(UserFacingStrings.IDS_Camtasia_Theme_Files_Filter, "Camtasia", "*.camtheme");
		}

		#region Field Definitions
		/// <summary>
		/// Longest theme name the rename dialog accepts.
		/// </summary>
		private const int _maxThemeNameLength = 24;
		private readonly IThemeManagerOwner _themeManagerOwner;
		private readonly IReusableDialogWrapper _reusableDialogWrapper;
		private readonly IThemeProvider _themeProvider;
		private readonly IThemeManagerThemePickerViewModel _themeManagerThemePickerViewModel;
		private readonly IThemeExporter _themeExporter;
		private readonly IThemeImporter _themeImporter;
		private readonly IExportedAnalyticsEventTracker _exportedAnalyticsEventTracker;
		private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;
		private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
		private readonly IImportConflictResolverFactory _importConflictResolverFactory;
		private readonly IImportedAnalyticsEventTracker _importedAnalyticsEventTracker;

		#endregion

	}
}
