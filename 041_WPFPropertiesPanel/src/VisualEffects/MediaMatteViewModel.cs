/*
 * Backs the media matte effect section: intensity, matte mode and ease-in and ease-out times.
 * Setters forward changed values to IPropertiesPanel, fetching a property setter from the provider
 * for each call. The Update* methods take state reported by the panel and refresh fields and
 * change events without calling the panel. Revert commands ask the panel to restore one or both
 * properties or an easing time. During live preview, RunLivePreview writes Mode, while
 * IsLivePreviewActive holds back the Mode and IsModeRevertable change events.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Timeline;
using WPFCommonFiles.AttachedBehaviors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.VisualEffects
{
  public class MediaMatteViewModel : ViewModelBase, IMediaMatteViewModel, ISupportEaseViewModel,
    IControlCommandCombinerProvider, ILivePreviewable
  {
    private readonly IPropertiesPanel _propertiesPanel;
    private readonly IGetPropertySetterProvider _getPropertySetterProvider;
    private double _intensity;
    private bool _isIntensityRevertable;
    private int _mode;
    private bool _isModeRevertable;
    private double _easeIn;
    private double _easeOut;

    public MediaMatteViewModel(IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
      IPresetableEffectViewModel presetableEffectViewModel, IControlCommandCombiner controlCommandCombiner,
      IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider)
    {
      EffectModifier = effectModifier ?? throw new System.ArgumentNullException(nameof(effectModifier));
      TimelineSelectionState =
        timelineSelectionState ?? throw new System.ArgumentNullException(nameof(timelineSelectionState));
      PresetableEffectViewModel = presetableEffectViewModel ??
                                  throw new System.ArgumentNullException(nameof(presetableEffectViewModel));
      ControlCommandCombiner = controlCommandCombiner ?? throw new System.ArgumentNullException(nameof(controlCommandCombiner));
      _propertiesPanel = propertiesPanel ?? throw new System.ArgumentNullException(nameof(propertiesPanel));
      _getPropertySetterProvider =
        getPropertySetterProvider ?? throw new System.ArgumentNullException(nameof(getPropertySetterProvider));

      // Created here rather than injected, sharing the panel and this effect's EffectDef.
      BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
      PropertiesExpander = new PropertiesExpander();

      // Only four modes are offered; NoMatte, which MediaMatteMode can also name, is not in the
      // list.
      MediaMatteModes = new List<MediaMatteMode>
      {
        new(MatteModes.Alpha),
        new(MatteModes.AlphaInvert),
        new(MatteModes.Luminosity),
        new(MatteModes.LuminosityInvert),
      };
    }

    public EffectDef EffectDef => EffectCollections.MediaMatteDef;
    public IEffectModifier EffectModifier { get; }
    public ITimelineSelectionState TimelineSelectionState { get; }
    public IPresetableEffectViewModel PresetableEffectViewModel { get; }
    public IControlCommandCombiner ControlCommandCombiner { get; }
    public IBypassableEffectViewModel BypassableEffectViewModel { get; }
    public IPropertiesExpander PropertiesExpander { get; }

    public IEnumerable<MediaMatteMode> MediaMatteModes { get; }

    public double Intensity
    {
      get => _intensity;
      set
      {
        // Unchanged values are not sent to the panel.
        if (SetProperty(ref _intensity, value) is false) 
          return;

        // The view works in percent while the panel receives a fraction, so 75 becomes 0.75.
        _propertiesPanel.ChangeEffectDoublePropertyValue(
           PropertyType.MediaMatteIntensity, (value / 100.0), _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
      }
    }

    public bool IsIntensityRevertable
    {
      get => _isIntensityRevertable;
      set => SetProperty(ref _isIntensityRevertable, value);
    }

    public int Mode
    {
      get => _mode;
      set
      {
        // Compared by hand instead of with SetProperty: the panel is called only on a real change,
        // but the change event below fires on every assignment unless live preview is active.
        if (_mode != value)
        {
          _mode = value;
          _propertiesPanel.ChangeEffectIntPropertyValue(PropertyType.MediaMatteApplyMode, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
        }

        if (IsLivePreviewActive is false)
          OnPropertyChanged(nameof(Mode));
      }
    }

    public bool IsModeRevertable
    {
      get => _isModeRevertable;
      set
      {
        // Stored without a change check; the change event is held back during live preview, as for
        // Mode.
        _isModeRevertable = value;
        if (IsLivePreviewActive is false)
          OnPropertyChanged(nameof(IsModeRevertable));
      } 
    }

    public double EaseIn
    {
      get => _easeIn;
      set
      {
        if (SetProperty(ref _easeIn, value))
        {
          // Easing is addressed by the effect name string rather than by a PropertyType.
          _propertiesPanel.ChangeEffectEaseIn("MediaMatte", _easeIn);
          OnPropertyChanged(nameof(IsEaseInRevertable));
        }
      }
    }

    /// <summary>
    /// Ease-in counts as revertable when it differs from zero by at least 1e-8 seconds, so
    /// 0.000000005 is treated as zero and not revertable.
    /// </summary>
    public bool IsEaseInRevertable =>  !IsAlmostTheSame(EaseIn, 0);

    public double EaseOut
    {
      get => _easeOut;
      set
      {
        if (SetProperty(ref _easeOut, value))
        {
          _propertiesPanel.ChangeEffectEaseOut("MediaMatte", _easeOut);
          OnPropertyChanged(nameof(IsEaseOutRevertable));
        }
      }
    }
    public bool IsEaseOutRevertable =>  !IsAlmostTheSame(EaseOut, 0);
    
    private bool IsAlmostTheSame(double value, double defaultValue)
    {
      return System.Math.Abs((value - defaultValue)) < 0.00000001;
    }
    
    private void UpdateMode(bool isModeIndeterminate)
    {
      // An indeterminate mode resets the field to 0 without calling the panel; a determinate mode
      // keeps its current value.
      if (isModeIndeterminate)
        _mode = 0;
      if (IsLivePreviewActive is false)
        OnPropertyChanged(nameof(Mode));
    }

    public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties)
    {
      // Only MediaMatteApplyMode is checked for indeterminacy; other entries in the list are
      // ignored.
      UpdateMode(indeterminateProperties.Contains(PropertyType.MediaMatteApplyMode));
    }

    public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
    {
      // Each flag is true only when its property appears in the list; both are set through their
      // setters so bindings update.
      IsIntensityRevertable = revertableProperties.Contains(PropertyType.MediaMatteIntensity);
      IsModeRevertable = revertableProperties.Contains(PropertyType.MediaMatteApplyMode);
    }

    public void UpdateEaseInOutProperties(EffectEasingData easingData)
    {
      // The fields are set directly so the values are not pushed back to the panel.
      _easeIn = easingData.EaseInSeconds;
      _easeOut = easingData.EaseOutSeconds;
      // Events are raised for the values and for their revertable flags, since each flag is
      // derived from its value.
      OnPropertyChanged(nameof(EaseIn));
      OnPropertyChanged(nameof(IsEaseInRevertable));
      OnPropertyChanged(nameof(EaseOut));
      OnPropertyChanged(nameof(IsEaseOutRevertable));
    }

    private void RevertAll()
    {
      // Reverts intensity and mode in one call; easing is reverted only by its own commands.
      var propertyTypes = new List<PropertyType>
      {
        PropertyType.MediaMatteIntensity,
        PropertyType.MediaMatteApplyMode
      };
      _propertiesPanel.RevertEffect("MediaMatte", propertyTypes, _getPropertySetterProvider.GetRevertPropertySetter());
    }

    private void RevertProperty(PropertyType propertyType)
    {
      _propertiesPanel.RevertPropertyValue(propertyType, _getPropertySetterProvider.GetRevertPropertySetter());
    }

    private ICommand _revertAllCommand;
    /// <summary>
    /// Commands are built on first access and cached.
    /// </summary>
    public ICommand RevertAllCommand => _revertAllCommand ??= new RelayCommand(RevertAll);

    private ICommand _revertIntensityCommand;
    public ICommand RevertIntensityCommand => _revertIntensityCommand ??= new RelayCommand(() => RevertProperty(PropertyType.MediaMatteIntensity));

    private ICommand _revertModeCommand;
    public ICommand RevertModeCommand => _revertModeCommand ??= new RelayCommand(() => RevertProperty(PropertyType.MediaMatteApplyMode));

    private ICommand _revertEaseInCommand;
    public ICommand RevertEaseInCommand => _revertEaseInCommand ??= new RelayCommand(() => _propertiesPanel.RevertEffectEaseIn("MediaMatte"));

    private ICommand _revertEaseOutCommand;
    public ICommand RevertEaseOutCommand => _revertEaseOutCommand ??= new RelayCommand(() => _propertiesPanel.RevertEffectEaseOut("MediaMatte"));

    public bool IsLivePreviewActive { get; set; }

    public void RunLivePreview(object livePreviewItem)
    {
      // Items of any other type are ignored; a matching item goes through the Mode setter, so the
      // panel receives the mode while its change event is held back if IsLivePreviewActive is set.
      if (livePreviewItem is MediaMatteMode mode)
      {
        Mode = mode.MatteMode;
      }
    }

    public void SyncLiveProperties()
    {
      // Hands the refresh to the panel, which can update this view model through the Update*
      // methods.
      _propertiesPanel.ForceUIUpdate();
    }
  }
}
