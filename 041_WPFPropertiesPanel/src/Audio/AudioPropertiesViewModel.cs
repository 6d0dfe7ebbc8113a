/*
 * Backs the audio section of the properties panel. UpdateUI reads the selected clip's audio args
 * from the panel into bindable properties, and edits to mix-to-mono, volume and loudness
 * normalization go back through the panel's change methods. Volume is held as a percentage, while
 * the panel takes a gain fraction. Whether the loudness option is shown is recomputed whenever the
 * panel resets or the normalization gate reports a change.
 */
using System;
using System.Windows.Input;
using WPFCommonFiles.LoudnessNormalization;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.Audio;

public class AudioPropertiesViewModel : ViewModelBase, IAudioPropertiesViewModel
{
    /// <summary>
    /// The gain sent by the revert command; under the Volume/100 scaling it matches a Volume of
    /// 100.
    /// </summary>
    private const double GainDefault = 1.0;
    private readonly IPropertiesPanel _propertiesPanel;
    private readonly ITimelineSelectionState _timelineSelectionState;
    private bool _ShowMixToMono;
    private bool? _MixToMono;
    private bool? _shouldApplyLoudnessNormalization;
    private bool _isLoudnessNormalizable;

    /// <summary>
    /// Both subscriptions keep CanApplyLoudnessNormalization current without needing a call to
    /// UpdateUI.
    /// </summary>
    public AudioPropertiesViewModel(IPropertiesPanel propertiesPanel,
        ITimelineSelectionState timelineSelectionState, 
        ILoudnessNormalizationGate loudnessNormalizationGate)
    {
        _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
        _propertiesPanel.PropertiesPanelReset += (_, __) =>
        {
            UpdateCanApplyLoudnessNormalization();
        };

        if (loudnessNormalizationGate is null)
        {
            throw new ArgumentNullException(nameof(loudnessNormalizationGate));
        }

        loudnessNormalizationGate.ApplyLoudnessNormalizationChangedEvent += (_, __) =>
        {
            UpdateCanApplyLoudnessNormalization();
        };
    }

    public bool ShowMixToMono
    {
        get => _ShowMixToMono;
        set => SetProperty(ref _ShowMixToMono, value);
    }

    public bool? MixToMono
    {
        get => _MixToMono;
        set
        {
            // Equal values return early, so a repeated set neither calls the panel nor raises a
            // notification. A null value is stored and notified but not sent, since
            // ChangeMixToMono takes a plain bool.
            if (_MixToMono == value)
                return;
            _MixToMono = value;
            if (_MixToMono.HasValue)
                _propertiesPanel.ChangeMixToMono(_MixToMono.Value);
            OnPropertyChanged();
        }
    }

    public bool? ShouldApplyLoudnessNormalization
    {
        get => _shouldApplyLoudnessNormalization;
        set
        {
            // The panel is told only when the value actually changed and is non-null; a null value
            // stays on the binding side.
            if (SetProperty(ref _shouldApplyLoudnessNormalization, value) && _shouldApplyLoudnessNormalization.HasValue)
            {
                _propertiesPanel.SetShouldApplyLoudnessNormalization(_shouldApplyLoudnessNormalization.Value);
            }
        }
    }

    public bool IsLoudnessNormalizable
    {
        get => _isLoudnessNormalizable;
        set
        {
            // ShowLoudnessNormalizable depends on this value, so its change is announced as well.
            if (SetProperty(ref _isLoudnessNormalizable, value))
            {
                OnPropertyChanged(nameof(ShowLoudnessNormalizable));
            }
        }
    }

    /// <summary>
    /// Assigned by UpdateCanApplyLoudnessNormalization, which raises the ShowLoudnessNormalizable
    /// notification itself.
    /// </summary>
    public bool CanApplyLoudnessNormalization { get; set; }

    public void UpdateCanApplyLoudnessNormalization()
    {
        // The panel is asked afresh on each call rather than relying on a cached answer.
        CanApplyLoudnessNormalization = _propertiesPanel.CanSetShouldApplyLoudnessNormalization();
        OnPropertyChanged(nameof(ShowLoudnessNormalizable));
    }

    /// <summary>
    /// True only when the clip supports normalization and the panel currently allows setting it.
    /// </summary>
    public bool ShowLoudnessNormalizable => IsLoudnessNormalizable && CanApplyLoudnessNormalization;

    private double _Volume;

    public double Volume
    {
        get => _Volume;
        set
        {
            if (_Volume == value)
                return;
            _Volume = value;
            // Volume is a percentage and the panel takes a fraction: Volume 50 sends 0.5, and
            // Volume 150 sends 1.5.
            _propertiesPanel.ChangeGain(value / 100.0);
            OnPropertyChanged();
            OnPropertyChanged(nameof(ShowAudioVolumeRevertButton));
        }
    }

    /// <summary>
    /// Shown whenever Volume differs from 100, the percent form of GainDefault; the tolerance
    /// passed is 0.
    /// </summary>
    public bool ShowAudioVolumeRevertButton => !ValuesComparer.AreValuesCloseEnough(Volume, 100.0, 0);

    /// <summary>
    /// The square root of 250, about 15.81.
    /// </summary>
    public double VolumeSliderMaxValue => Math.Sqrt(250.0);

    private void RevertAudioVolume()
    {
        // Sends the default gain straight to the panel without going through the Volume setter.
        _propertiesPanel.ChangeGain(GainDefault);
    }

    private ICommand _RevertAudioVolumeCommand;

    /// <summary>
    /// Created once on first access and always executable.
    /// </summary>
    public ICommand RevertAudioVolumeCommand =>
        _RevertAudioVolumeCommand ??= new RelayCommand(() => RevertAudioVolume(), () => true);

    public void UpdateUI()
    {
        // Nothing is read unless audio media is selected on the timeline, and a null args result
        // leaves every property as it was.
        if (!_timelineSelectionState.AudioMediaSelected)
            return;

        var args = _propertiesPanel.GetAudioArgs();
        if (args == null) 
            return;

        // Each assignment goes through its setter, so a value that differs from the current one is
        // also pushed back to the panel. For example, args.Gain 0.8 sets Volume to 80, which calls
        // ChangeGain(0.8).
        MixToMono = args.MixToMonoApplied;
        ShowMixToMono = args.CanMixToMono;
        Volume = args.Gain * 100.0;
        ShouldApplyLoudnessNormalization = args.ShouldApplyLoudnessNormalization;
        IsLoudnessNormalizable = args.IsLoudnessNormalizable;
    }
}
