/*
 * Backs the editable keyboard-shortcut list in the preferences dialog by building shortcut view
 * models grouped in categories, checking each combination a user enters, and reporting problems
 * through the notifier properties. ValidateShortcut is handed to ShortcutFactory, so edits call
 * back into it, and it may clear another command's combination to resolve a conflict. Import and
 * export go through file dialogs and the shortcut broker. The broker also receives
 * ImportShortcutsFromFile at construction, so it can start imports itself until Dispose
 * unregisters it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCamtasia.Shortcuts;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Shortcuts;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Shortcuts;

namespace WPFCamtasia.Preferences;

public class PreferencesCustomizableShortcutsViewModel : ViewModelBase, IDisposable
{
	private const string ShortcutsFileExtension = ".camshortcuts";

	private readonly IShortcutBroker _shortcutBroker;

	private readonly IDefaultShortcutProvider _defaultShortcutProvider;

	private readonly ISaveFileDialogWrapper _saveFileDialogWrapper;

	private readonly IReusableDialogWrapper _reusableDialogWrapper;

	private readonly IOpenFileDialogWrapper _openFileDialogWrapper;

	private readonly IExportedAnalyticsEventTracker _exportedAnalyticsEventTracker;

	/// <summary>
	/// Notifier state read by the view: HasNotifier shows or hides the message and the other fields
	/// fill it; within this class only ValidateShortcut sets them.
	/// </summary>
	private bool _hasNotifier;
	private string _notifierKeyString;
	private string _notifierCommandName;
	private string _errorMessage;
	private ICommand _restoreDefaultShortcutCommand;
	private ICommand _importShortcutsCommand;
	private ICommand _exportShortcutsCommand;

	public IEnumerable<IShortcutCategory> Categories { get; }

	public bool HasNotifier
	{
		get => _hasNotifier;
		set => SetProperty(ref _hasNotifier, value);
	}

	public string NotifierKeyString
	{
		get => _notifierKeyString;
		set => SetProperty(ref _notifierKeyString, value);
	}

	public string NotifierCommandName
	{
		get => _notifierCommandName;
		set => SetProperty(ref _notifierCommandName, value);
	}

	public string ErrorMessage
	{
		get => _errorMessage;
		set => SetProperty(ref _errorMessage, value);
	}

	/// <summary>
	/// Each command is created on first access and then reused, so every binding gets the same
	/// instance.
	/// </summary>
	public ICommand RestoreDefaultShortcutCommand => _restoreDefaultShortcutCommand ?? (_restoreDefaultShortcutCommand = new RelayCommand(RestoreDefaultShortcut));

	public ICommand ImportShortcutsCommand => _importShortcutsCommand ?? (_importShortcutsCommand = new RelayCommand(ImportShortcuts));

	public ICommand ExportShortcutsCommand => _exportShortcutsCommand ?? (_exportShortcutsCommand = new RelayCommand(ExportShortcuts));

	public PreferencesCustomizableShortcutsViewModel(
		IShortcutProvider shortcutProvider,
		IShortcutBroker shortcutBroker,
		IDefaultShortcutProvider defaultShortcutProvider,
		ISaveFileDialogWrapper saveFileDialogWrapper,
		IReusableDialogWrapper reusableDialogWrapper,
		IOpenFileDialogWrapper openFileDialogueWrapper,
		IExportedAnalyticsEventTracker exportedAnalyticsEventTracker)
	{
		_shortcutBroker = shortcutBroker ?? throw new ArgumentNullException(nameof(shortcutBroker));
		_defaultShortcutProvider = defaultShortcutProvider ?? throw new ArgumentNullException(nameof(defaultShortcutProvider));
		_saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
		_reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
		_openFileDialogWrapper = openFileDialogueWrapper ?? throw new ArgumentNullException(nameof(openFileDialogueWrapper));
		_exportedAnalyticsEventTracker = exportedAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(exportedAnalyticsEventTracker));

		// Paired with UnRegisterImportFunc in Dispose, so each instance needs disposing once the
		// dialog is done with it.
		_shortcutBroker.RegisterImportFunc(ImportShortcutsFromFile);

		// shortcutProvider is used only to build Categories and is not stored.
		if (shortcutProvider == null)
		{
			throw new ArgumentNullException(nameof(shortcutProvider));
		}

		Categories = ShortcutFactory.CreateShortcutsInCategories(shortcutProvider, ValidateShortcut);
	}

	/// <summary>
	/// Builds a filter of a description and the single *.camshortcuts pattern separated by '|',
	/// shared by the import and export dialogs.
	/// </summary>
	static string CreateShortcutsFilter()
	{
		return $"{string.Format(Resources.IDS_Camtasia_Shortcuts_Files, "Camtasia Editor")} ( *{ShortcutsFileExtension} ) | *{ShortcutsFileExtension}";
	}

	/// <summary>
	/// Returning false rejects the attempted combination and true accepts it. Checks run in order:
	/// cleared entry, invalid keystroke, reserved keystroke, then conflict with another command.
	/// </summary>
	bool ValidateShortcut(Key key, ModifierKeys modifier, ShortcutCommandID currentCommmandID)
	{
		// An empty combination means the user cleared the shortcut; it is always accepted and
		// hides any message.
		if (key == Key.None && modifier == ModifierKeys.None)
		{
			HasNotifier = false;
			return true;
		}

		if (ShortcutValidator.IsInvalid(key, modifier))
		{
			ErrorMessage = Resources.IDS_Preferences_Hotkeys_Error_Not_Valid;
			HasNotifier = true;
			NotifierKeyString = ShortcutHelper.KeystrokeToString(key, modifier);

			return false;
		}

		// Deny-listed, canvas-reserved and broker-reserved combinations all get the same reserved
		// message.
		if (ShortcutValidator.IsDenyListed(key, modifier) || ShortcutValidator.IsCanvasReserved(key, modifier) || _shortcutBroker.IsShortcutReserved(key, modifier))
		{
			ErrorMessage = Resources.IDS_Preferences_Hotkeys_Error_Reserved;
			HasNotifier = true;
			NotifierKeyString = ShortcutHelper.KeystrokeToString(key, modifier);

			return false;
		}

		// A clash with another command is accepted, not rejected: that command loses its shortcut
		// and the notifier names it. E.g. giving Ctrl+S to one command while another holds Ctrl+S
		// leaves the second with Key.None and no modifiers.
		CustomizableShortcutViewModel existingShortcut = ConflictingShortcutOf(key, modifier, currentCommmandID);
		if (existingShortcut != null)
		{
			// Remove the conflicting shortcut.
			existingShortcut.ShortcutCombination = new(Key.None, ModifierKeys.None);

			ErrorMessage = Resources.IDS_Preferences_Hotkeys_CollisionOverwriteNotification;
			HasNotifier = true;
			NotifierKeyString = ShortcutHelper.KeystrokeToString(key, modifier);
			NotifierCommandName = ShortcutStrings.GetCommandString(existingShortcut.ID);

			return true;
		}

		HasNotifier = false;
		return true;
	}

	/// <summary>
	/// Matches on key and modifiers across all categories but skips the command being edited, so
	/// re-entering its own combination is no conflict; returns the first match or null.
	/// </summary>
	CustomizableShortcutViewModel ConflictingShortcutOf(Key key, ModifierKeys modifier, ShortcutCommandID currentCommmandID)
	{
		return Categories.SelectMany(c => c.Shortcuts)
			.Cast<CustomizableShortcutViewModel>()
			.Where(s => s.Key == key && s.Modifiers == modifier && s.ID != currentCommmandID)
			.FirstOrDefault();
	}

	/// <summary>
	/// Only shortcuts marked Revertable are sent to the broker.
	/// </summary>
	public void CommitShortcuts()
	{
		var shortcuts = CurrentRevertableShortcuts();
		_shortcutBroker.CommitShortcuts(shortcuts);
	}

	/// <summary>
	/// Bypasses ValidateShortcut, so no conflict clearing or notifier updates happen; commands
	/// without a default entry keep their current combination.
	/// </summary>
	void RestoreDefaultShortcut()
	{
		DoActionForEachShortcutInCategories(shortcutVM =>
		{
			ShortcutCombination combination = GetDefaultShortcutCombination(shortcutVM.ID);
			if (combination != null)
			{
				shortcutVM.SetShortcutCombinationWithoutValidation(combination);
			}
		});
	}

	/// <summary>
	/// Applies entries by command ID without validation; commands missing from the dictionary keep
	/// their current combination.
	/// </summary>
	void UpdateShortcuts(Dictionary<ShortcutCommandID, ShortcutDataEntry> shortcuts)
	{
		DoActionForEachShortcutInCategories(shortcutVM =>
		{
			if (shortcuts.ContainsKey(shortcutVM.ID))
			{
				ShortcutDataEntry shortcut = shortcuts[shortcutVM.ID];
				shortcutVM.SetShortcutCombinationWithoutValidation(new(shortcut.Key, shortcut.Modifiers));
			}
		});
	}

	/// <summary>
	/// The current UI shortcuts go along with the path; a null result leaves the list unchanged.
	/// </summary>
	void ImportShortcutsFromFile(string shortcutsFilePath)
	{
		var shortcuts = _shortcutBroker.ImportShortcuts(shortcutsFilePath, CurrentUIShortcuts());
		if (shortcuts != null)
		{
			UpdateShortcuts(shortcuts);
		}
	}

	void ImportShortcuts()
	{
		// Show the Open File dialog.
		_openFileDialogWrapper.CreateFileDialog();
		_openFileDialogWrapper.Title = Resources.IDS_Import_Shortcuts;
		_openFileDialogWrapper.Filter = CreateShortcutsFilter();
		_openFileDialogWrapper.Multiselect = false;

		if (!_openFileDialogWrapper.ShowDialog())
		{
			return;
		}

		ImportShortcutsFromFile(_openFileDialogWrapper.FileName);
	}

	/// <summary>
	/// Snapshot of every shortcut keyed by command ID; ToDictionary throws if two entries share an
	/// ID.
	/// </summary>
	Dictionary<ShortcutCommandID, ShortcutDataEntry> CurrentUIShortcuts()
	{
		return Categories.SelectMany(c => c.Shortcuts)
			.Cast<CustomizableShortcutViewModel>()
			.Select(s => new ShortcutDataEntry
			{
				ID = s.ID,
				Key = s.Key,
				Modifiers = s.Modifiers
			})
			.ToDictionary(k => k.ID);
	}

	Dictionary<ShortcutCommandID, ShortcutDataEntry> CurrentRevertableShortcuts()
	{
		return Categories.SelectMany(c => c.Shortcuts)
			.Cast<CustomizableShortcutViewModel>()
			.Where(csvm => csvm.Revertable)
			.Select(s => new ShortcutDataEntry
			{
				ID = s.ID,
				Key = s.Key,
				Modifiers = s.Modifiers
			})
			.ToDictionary(k => k.ID);
	}

	void ExportShortcuts()
	{
		// Show the Export File dialog.
		_saveFileDialogWrapper.CreateFileDialog();
		_saveFileDialogWrapper.Title = Resources.IDS_Export_Shortcuts;
		_saveFileDialogWrapper.Filter = CreateShortcutsFilter();
		_saveFileDialogWrapper.FileName = Resources.IDS_Export_Shortcuts_Default_Name + ShortcutsFileExtension;

		if (_saveFileDialogWrapper.ShowDialog())
		{
			// Any exception from the export is caught and shown in a modal naming the chosen file;
			// the analytics event is recorded only when the export returns normally.
			try
			{
				_shortcutBroker.ExportShortcuts(_saveFileDialogWrapper.FileName, CurrentUIShortcuts());
				_exportedAnalyticsEventTracker.ExportedShortcuts();
			}
			catch
			{
				string message = string.Format(Resources.IDS_Export_Shortcuts_Error, _saveFileDialogWrapper.FileName);
				_reusableDialogWrapper.ShowModal(Resources.IDS_Export_Shortcuts, message,
					MessageBoxContentImage.Exclamation);
			}
		}
	}

	/// <summary>
	/// Returns null when no default exists for the ID, which RestoreDefaultShortcut treats as leave
	/// unchanged.
	/// </summary>
	ShortcutCombination GetDefaultShortcutCombination(ShortcutCommandID id)
	{
		ShortcutDataEntry data = _defaultShortcutProvider.GetDefaultShortcutDataEntryByID(id);
		if (data != null)
		{
			return new(data.Key, data.Modifiers);
		}

		return null;
	}

	/// <summary>
	/// Items that are not CustomizableShortcutViewModel are skipped.
	/// </summary>
	void DoActionForEachShortcutInCategories(Action<CustomizableShortcutViewModel> shortcutVMAction)
	{
		foreach (IShortcutCategory category in Categories)
		{
			foreach (IShortcut item in category.Shortcuts)
			{
				CustomizableShortcutViewModel shortcutVM = item as CustomizableShortcutViewModel;
				if (shortcutVM != null)
				{
					shortcutVMAction(shortcutVM);
				}
			}
		}
	}

	#region IDisposable Support

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			_shortcutBroker.UnRegisterImportFunc();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	#endregion
}
