/*
 * Backs the rounded-corners effect panel. Each corner toggle and the radius push their new value
 * to IPropertiesPanel as an effect double, using a setter fetched from the provider for the
 * EffectParameter category. The revert commands ask the panel to restore stored values, using a
 * revert setter instead. The two revertable flags are not computed here: a caller passes the
 * panel's list of revertable properties into UpdateRoundedCornersRevertableProperties, and the
 * flags are set from that list. A value goes to the panel only when SetProperty reports a change,
 * so assigning the same value again sends nothing.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.VisualEffects;

/// <summary>
/// Each injected dependency is null-checked in a property or field initializer, so a null argument
/// throws ArgumentNullException during construction.
/// </summary>
public class RoundedCornersViewModel(
        ITimelineSelectionState timelineSelectionState,
        IPropertiesPanel propertiesPanel,
        IGetPropertySetterProvider getPropertySetter,
        IControlCommandCombiner controlCommandCombiner,
        Effects.IEffectModifier effectModifier,
        Presets.IPresetableEffectViewModel presetableEffectViewmodel) : ViewModelBase, IRoundedCornersViewModel,
    IControlCommandCombinerProvider
{
    private readonly IPropertiesPanel _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
    private readonly IGetPropertySetterProvider _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));

    public ITimelineSelectionState TimelineSelectionState { get; } = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
    public Presets.IPresetableEffectViewModel PresetableEffectViewModel { get; } = presetableEffectViewmodel ?? throw new ArgumentNullException(nameof(presetableEffectViewmodel));
    public Effects.IEffectModifier EffectModifier { get; } = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
    /// <summary>
    /// Uses the raw propertiesPanel parameter, but field initializers run in declaration order, so
    /// the null check on _propertiesPanel has already thrown before this line runs.
    /// </summary>
    public Effects.IBypassableEffectViewModel BypassableEffectViewModel { get; } = new Effects.BypassableEffectViewModel(propertiesPanel, EffectCollections.CornerRoundingDef);
    public ViewModel.IPropertiesExpander PropertiesExpander { get; } = new ViewModel.PropertiesExpander();
    public IControlCommandCombiner ControlCommandCombiner { get; } = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));

    /// <summary>
    /// Returns the same definition handed to BypassableEffectViewModel, so both refer to the corner
    /// rounding effect.
    /// </summary>
    public EffectDef EffectDef => EffectCollections.CornerRoundingDef;

    private bool _cornerRoundingTopLeft;

    public bool CornerRoundingTopLeft
    {
        get => _cornerRoundingTopLeft;
        set
        {
            // A corner is stored as a bool but sent as a double: true becomes 1.0 and false
            // becomes 0.0. The IsCornerRoundingCornersRevertable notification only makes bindings
            // re-read the stored flag. The flag's value changes only when
            // UpdateRoundedCornersRevertableProperties runs.
            if (SetProperty(ref _cornerRoundingTopLeft, value))
            {
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CornerRoundingTopLeft, value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectParameter));
                OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
            }
        }
    }

    private bool _cornerRoundingTopRight;

    public bool CornerRoundingTopRight
    {
        get => _cornerRoundingTopRight;
        set
        {
            // Follows the same pattern as the top-left corner, for the top-right corner.
            if (SetProperty(ref _cornerRoundingTopRight, value))
            {
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CornerRoundingTopRight, value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectParameter));
                OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
            }
        }
    }

    private bool _cornerRoundingBottomLeft;

    public bool CornerRoundingBottomLeft
    {
        get => _cornerRoundingBottomLeft;
        set
        {
            // Follows the same pattern as the top-left corner, for the bottom-left corner.
            if (SetProperty(ref _cornerRoundingBottomLeft, value))
            {
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CornerRoundingBottomLeft, value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectParameter));
                OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
            }
        }
    }

    private bool _cornerRoundingBottomRight;

    public bool CornerRoundingBottomRight
    {
        get => _cornerRoundingBottomRight;
        set
        {
            // Follows the same pattern as the top-left corner, for the bottom-right corner.
            if (SetProperty(ref _cornerRoundingBottomRight, value))
            {
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CornerRoundingBottomRight, value ? 1.0 : 0.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectParameter));
                OnPropertyChanged(nameof(IsCornerRoundingCornersRevertable));
            }
        }
    }

    private double _cornerRoundingRadius;

    public double CornerRoundingRadius
    {
        get => _cornerRoundingRadius;
        set
        {
            if (SetProperty(ref _cornerRoundingRadius, value))
            {
                // The radius goes to the panel exactly as bound, with no scaling or range check.
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CornerRoundingRadius, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.EffectParameter));
                OnPropertyChanged(nameof(IsCornerRoundingRadiusRevertable));
            }
        }
    }

    /// <summary>
    /// Set only through UpdateRoundedCornersRevertableProperties or a binding, never from the
    /// radius setter.
    /// </summary>
    private bool _isCornerRoundingRadiusRevertable;

    public bool IsCornerRoundingRadiusRevertable
    {
        get => _isCornerRoundingRadiusRevertable;
        set => SetProperty(ref _isCornerRoundingRadiusRevertable, value);
    }

    /// <summary>
    /// A single flag covers all four corners together, matching the single command that reverts
    /// them as a group.
    /// </summary>
    private bool _isCornerRoundingCornersRevertable;

    public bool IsCornerRoundingCornersRevertable
    {
        get => _isCornerRoundingCornersRevertable;
        set => SetProperty(ref _isCornerRoundingCornersRevertable, value);
    }

    /// <summary>
    /// Reverts the radius and all four corners in one RevertEffect call under the effect name
    /// "RoundCorners", rather than in five separate property reverts.
    /// </summary>
    private void RevertCornerRounding()
    {
        List<PropertyType> revertableProperties =
        [
            PropertyType.CornerRoundingRadius,
            PropertyType.CornerRoundingTopLeft,
            PropertyType.CornerRoundingTopRight,
            PropertyType.CornerRoundingBottomLeft,
            PropertyType.CornerRoundingBottomRight,
        ];
        _propertiesPanel.RevertEffect("RoundCorners", revertableProperties, _getPropertySetterProvider.GetRevertPropertySetter());
    }

    private ICommand? _revertCornerRoundingCommand;
    /// <summary>
    /// The command is created on first read and then cached. Its can-execute delegate returns true,
    /// so the command is always enabled.
    /// </summary>
    public ICommand RevertCornerRoundingCommand => _revertCornerRoundingCommand ??= new RelayCommand(
        () =>
        {
            RevertCornerRounding();
        },
        () => true);

    private ICommand? _revertCornerRoundingRadiusCommand;
    public ICommand RevertCornerRoundingRadiusCommand => _revertCornerRoundingRadiusCommand ??= new RelayCommand(
        () =>
        {
            // Reverts only the radius and leaves the corner toggles untouched.
            _propertiesPanel.RevertPropertyValue(PropertyType.CornerRoundingRadius, _getPropertySetterProvider.GetRevertPropertySetter());
        },
        () => true);

    private ICommand? _revertCornerRoundingCornersCommand;
    public ICommand RevertCornerRoundingCornersCommand => _revertCornerRoundingCornersCommand ??= new RelayCommand(
        () =>
        {
            // Makes four separate revert calls, one per corner, and fetches a fresh revert setter
            // for each.
            _propertiesPanel.RevertPropertyValue(PropertyType.CornerRoundingTopLeft, _getPropertySetterProvider.GetRevertPropertySetter());
            _propertiesPanel.RevertPropertyValue(PropertyType.CornerRoundingTopRight, _getPropertySetterProvider.GetRevertPropertySetter());
            _propertiesPanel.RevertPropertyValue(PropertyType.CornerRoundingBottomLeft, _getPropertySetterProvider.GetRevertPropertySetter());
            _propertiesPanel.RevertPropertyValue(PropertyType.CornerRoundingBottomRight, _getPropertySetterProvider.GetRevertPropertySetter());
        },
        () => true);

    /// <summary>
    /// The radius flag is true only if CornerRoundingRadius is listed. The corners flag is true if
    /// any one of the four corners is listed. For example, the list {CornerRoundingTopRight} gives
    /// radius false and corners true. The sequence can be read up to five times, once per Contains
    /// check, so it must be a collection that can be enumerated again.
    /// </summary>
    public void UpdateRoundedCornersRevertableProperties(IEnumerable<PropertyType> revertableProperties)
    {
        IsCornerRoundingRadiusRevertable = revertableProperties.Contains(PropertyType.CornerRoundingRadius);
        IsCornerRoundingCornersRevertable = revertableProperties.Contains(PropertyType.CornerRoundingTopLeft) ||
                                            revertableProperties.Contains(PropertyType.CornerRoundingTopRight) ||
                                            revertableProperties.Contains(PropertyType.CornerRoundingBottomLeft) ||
                                            revertableProperties.Contains(PropertyType.CornerRoundingBottomRight);
    }
}
