namespace WPFCommonFiles.Exporter.Presets;

using System;
using System.Collections.ObjectModel;
using System.Linq;
using Prism.Commands;
using Prism.Mvvm;
using WPFCamtasia.Sorting;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using WPFSharedFiles.Extensions;
using SharedManagedTypes.Logging;

/// <summary>
/// ViewModel for the exporter presets dropdown menu.
/// </summary>
public class ExporterPresetsViewModel : BindableBase
{
    private readonly IExporterPresetsService _exporterPresetsService;
    private readonly IReusableDialogWrapper _reusableDialogWrapper;
    private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
    private readonly IErrorLogger _errorLogger;
    private ExporterPreset _selectedPreset;
    private bool _inCallback;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExporterPresetsViewModel" /> class.
    /// </summary>
    /// <param name="exporterPresetsService">The service that handles exporter presets operations.</param>
    /// <param name="reusableDialogWrapper">The wrapper for opening dialogs.</param>
    /// <param name="applicationMainWindowWrapper">An interface to allow getting the dialog owner.</param>
    /// <param name="errorLogger">Error logger.</param>
    public ExporterPresetsViewModel(
        IExporterPresetsService exporterPresetsService,
        IReusableDialogWrapper reusableDialogWrapper,
        IApplicationMainWindowWrapper applicationMainWindowWrapper,
        IErrorLogger errorLogger)
    {
        _exporterPresetsService = exporterPresetsService ?? throw new ArgumentNullException(nameof(exporterPresetsService));
        _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
        _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));

        this.UserPresets = new ObservableCollection<ExporterPreset>();
        this.DefaultPresets = new ObservableCollection<ExporterPreset>();

        this.SelectPresetCommand = new DelegateCommand<ExporterPreset>(this.SelectPreset);
        // Saving is offered only while no preset is selected, i.e. for custom settings.
        this.AddUserPresetCommand = new DelegateCommand<FileTypeItem>(this.AddUserPreset, _ => this.SelectedPreset == null)
            .ObservesProperty(() => this.SelectedPreset);
        // Deleting needs a selected preset that is not a default one.
        this.DeleteUserPresetCommand = new DelegateCommand(this.DeleteUserPreset, this.DeleteButtonCanClick)
            .ObservesProperty(() => this.SelectedPreset);
    }

    /// <summary>
    /// Gets or sets an event to invoke when the selected preset is changed.
    /// </summary>
    public PresetsChangedCallback PresetChanged { get; set; }

    /// <summary>
    /// Gets the <see cref="DelegateCommand" /> that is invoked when the select preset button is pressed.
    /// </summary>
    public DelegateCommand<ExporterPreset> SelectPresetCommand { get; }

    /// <summary>
    /// Gets the <see cref="DelegateCommand" /> that is invoked when the add user preset button is pressed.
    /// </summary>
    public DelegateCommand<FileTypeItem> AddUserPresetCommand { get; }

    /// <summary>
    /// Gets the <see cref="DelegateCommand" /> that is invoked when the delete preset button is pressed.
    /// </summary>
    public DelegateCommand DeleteUserPresetCommand { get; }

    /// <summary>
    /// Gets an observable collection of user presets.
    /// </summary>
    public ObservableCollection<ExporterPreset> UserPresets { get; }

    /// <summary>
    /// Gets an observable collection of default presets.
    /// </summary>
    public ObservableCollection<ExporterPreset> DefaultPresets { get; }

    /// <summary>
    /// Gets or sets the currently selected preset.
    /// </summary>
    public ExporterPreset SelectedPreset
    {
        get => this._selectedPreset;
        set
        {
            this.SetProperty(ref this._selectedPreset, value);
            // PresetName is derived from SelectedPreset, so bindings to it must be told
            // separately.
            this.RaisePropertyChanged(nameof(this.PresetName));
        }
    }

    /// <summary>
    /// Gets the name of the selected preset in the dropdown menu.
    /// </summary>
    public string PresetName => this.SelectedPreset != null ? this.SelectedPreset.DisplayName : Resources.IDS_Exporter_Dialog_Presets_Custom;

    /// <summary>
    /// Initializes the view of the presets menu.
    /// </summary>
    public void Initialize()
    {
        // Entries are appended, so calling Initialize twice duplicates them.
        this.DefaultPresets.AddRange(this._exporterPresetsService.DefaultPresets);
        // Natural ordering puts "Preset 2" before "Preset 10".
        this.UserPresets.AddRange(this._exporterPresetsService.UserPresets.OrderBy(preset => preset.DisplayName, new NaturalStringComparer()));
    }

    private void SelectPreset(ExporterPreset newPreset)
    {
        // While PresetChanged runs, any nested SelectPreset call, such as one raised by the bound
        // view reacting to the change, is ignored. This keeps the callback from recursing and
        // leaves newPreset as the final selection.
        if (this._inCallback)
        {
            // Ignore (avoid infinite loop).
            return;
        }

        // The callback fires only on a real change. It runs before SelectedPreset is assigned, so
        // during the call SelectedPreset still holds the previous preset.
        if (this.SelectedPreset != newPreset)
        {
            this._inCallback = true;
            this.PresetChanged?.Invoke(newPreset);
            this._inCallback = false;
        }
        this.SelectedPreset = newPreset;
    }

    private void AddUserPreset(FileTypeItem fileType)
    {
        var addPresetDialog = new AddPresetDialog(this._exporterPresetsService, this._reusableDialogWrapper, fileType.Type);

        if (!this._reusableDialogWrapper.ShowModal(addPresetDialog, this._applicationMainWindowWrapper.Window, false))
        {
            return;
        }

        var newPreset = this._exporterPresetsService.CreatePresetFrom(fileType);
        // If the dialog's view model is not an AddPresetDialogViewModel, the name becomes null.
        newPreset.DisplayName = (addPresetDialog.ViewModel as AddPresetDialogViewModel)?.NewPresetName;

        // On a failed save the collection and selection stay unchanged.
        try
        {
            this._exporterPresetsService.SavePreset(newPreset);
        }
        catch (Exception e)
        {
            this._errorLogger.LogError(e.Message);
            this._reusableDialogWrapper.ShowModal(
                Resources.IDS_Exporter_Preset_Error,
                string.Format(Resources.IDS_Exporter_Add_Preset_Error, newPreset.DisplayName),
                MessageBoxContentImage.Error);
            return;
        }

        // Saving under an existing name replaces that entry. Single relies on UserPresets holding
        // at most one preset per DisplayName.
        if (this.UserPresets.Any(preset => preset.DisplayName == newPreset.DisplayName))
        {
            // If custom preset has the same name as previous custom preset, delete previous custom preset
            this.UserPresets.Remove(this.UserPresets.Where(preset => preset.DisplayName == newPreset.DisplayName).Single());
        }
        // New presets go to the top rather than into the natural-sort position used by Initialize.
        this.UserPresets.Insert(0, newPreset);
        this.SelectPreset(newPreset);
    }

    private bool DeleteButtonCanClick()
    {
        return this.SelectedPreset != null && !this.SelectedPreset.IsDefault;
    }

    private void DeleteUserPreset()
    {
        var confirmationDialogViewModel =
            new ConfirmationDialogViewModel(
                Resources.IDS_Exporter_Delete_Preset_Confirmation,
                Resources.IDS_Delete,
                Resources.IDS_Cancel,
                Resources.IDS_Exporter_Delete_Preset_Dialog_Title);
        if (!this._reusableDialogWrapper.ShowModalConfirmationDialog(confirmationDialogViewModel, this._applicationMainWindowWrapper.Window))
        {
            return;
        }

        // The name is captured first because it keys both the service call and the list removal,
        // and it is needed for the error message.
        var presetToDelete = this.SelectedPreset.DisplayName;

        try
        {
            this._exporterPresetsService.DeletePreset(presetToDelete);
        }
        catch (Exception e)
        {
            this._errorLogger.LogError(e.Message);
            this._reusableDialogWrapper.ShowModal(
                Resources.IDS_Exporter_Preset_Error,
                string.Format(Resources.IDS_Exporter_Delete_Preset_Error, presetToDelete),
                MessageBoxContentImage.Error);
            return;
        }

        // Single throws unless exactly one user preset has this name.
        this.UserPresets.Remove(this.UserPresets.Where(preset => preset.DisplayName == presetToDelete).Single());
        // Clearing the selection switches the dropdown to the custom label and notifies
        // PresetChanged with null.
        this.SelectPreset(null);
    }

    /// <summary>
    /// Loads the last time user preset from the registry.
    /// If a valid user preset name is used in presetNameInRegistry, logic for loading that preset must be handled by the caller.
    /// </summary>
    /// <param name="presetNameInRegistry">The registry value.</param>
    public void LoadLastPreset(string presetNameInRegistry)
    {
        static bool CanLoadPreset(ExporterPreset preset) => preset != null;

        var presetFromRegistry = this._exporterPresetsService.GetPresetFromRegistryPresetName(presetNameInRegistry);
        if (CanLoadPreset(presetFromRegistry))
        {
            this.SelectPreset(presetFromRegistry);
            return;
        }

        // Fallback when the stored name matches no preset. The custom settings are pushed through
        // the callback directly, and the selection is cleared so the dropdown shows the custom
        // label. If a preset was already selected, SelectPreset(null) then also fires
        // PresetChanged with null.
        var lastTimeCustomPreset = this._exporterPresetsService.LoadLastTimeCustomPreset();
        if (CanLoadPreset(lastTimeCustomPreset))
        {
            this.PresetChanged?.Invoke(lastTimeCustomPreset);
            this.SelectPreset(null);
        }
    }
}
