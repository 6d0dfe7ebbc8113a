/*
 * Tracks which export preset is active: a preset passed to SelectPresetCommand, or a custom one
 * chosen through CustomPresetCommand or Initialize. Each switch sets SelectedPreset, PresetName
 * and IsCustomPreset together. Until Initialize runs, PresetName is null and IsCustomPreset is
 * false.
 */
using System.Collections.ObjectModel;
using Prism.Commands;
using Prism.Mvvm;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter;

public class ExporterPresetsViewModel : BindableBase
{
    private string _presetName;
    private bool _isCustomPreset;

    public DelegateCommand<ExporterPreset> SelectPresetCommand { get; }
    public DelegateCommand CustomPresetCommand { get; }

    public ObservableCollection<ExporterPreset> UserPresets { get; } = new();

    public ExporterPresetsViewModel()
    {
        SelectPresetCommand = new DelegateCommand<ExporterPreset>(SelectPreset);
        CustomPresetCommand = new DelegateCommand(SelectCustomPreset);
    }

    /// <summary>
    /// Plain auto-property: unlike PresetName and IsCustomPreset, assigning it raises no change
    /// notification.
    /// </summary>
    public ExporterPreset SelectedPreset { get; set; }

    public string PresetName
    {
        get => _presetName;
        set => SetProperty(ref _presetName, value);
    }

    public bool IsCustomPreset
    {
        get => _isCustomPreset;
        set => SetProperty(ref _isCustomPreset, value);
    }

    public void Initialize() => SelectCustomPreset();

    private void SelectCustomPreset()
    {
        // A null SelectedPreset marks custom mode, and the name shown comes from a localized
        // resource string.
        SelectedPreset = null;
        PresetName = Resources.IDS_Exporter_Dialog_Presets_Custom;
        IsCustomPreset = true;
    }

    private void SelectPreset(ExporterPreset selectedPreset)
    {
        SelectedPreset = selectedPreset;
        PresetName = selectedPreset.DisplayName;
        IsCustomPreset = false;
    }
}
