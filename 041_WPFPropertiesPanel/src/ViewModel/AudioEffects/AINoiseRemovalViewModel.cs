/*
 * Exposes the AI noise removal effect's single Amount setting to the properties panel and tracks
 * whether that amount can be reverted. The constructor rejects null for every injected service. It
 * also builds its own bypass and expander helpers, tied to this effect's definition. Edits to
 * Amount go to the panel with a ValueChanged setter. RevertAmountCommand sends a revert setter
 * instead. The panel then reports which properties are revertable through
 * UpdateRevertableProperties, and that sets IsAmountRevertable.
 */
using InteropDependencies;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Project;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFCommonFiles.Effects;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.ViewModel.AudioEffects;

public class AINoiseRemovalViewModel : ViewModelBase, IAINoiseRemovalViewModel, IControlCommandCombinerProvider
{
    private readonly IPropertiesPanel _propertiesPanel;
    private readonly IGetPropertySetterProvider _getPropertySetterProvider;

    /// <summary>
    /// Held in the units the view shows; the panel receives this value divided by 100.
    /// </summary>
    private double _amount;

    private bool _isAmountRevertable;
    private ICommand _revertAmountCommand;

    public IEffectModifier EffectModifier { get; }
    public ITimelineSelectionState TimelineSelectionState { get; }
    public IControlCommandCombiner ControlCommandCombiner { get; }
    public IBypassableEffectViewModel BypassableEffectViewModel { get; }
    public IPropertiesExpander PropertiesExpander { get; }
    public IPresetableEffectViewModel PresetableEffectViewModel { get; }

    public
        AINoiseRemovalViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
            IControlCommandCombiner controlCommandCombiner, IPresetableEffectViewModel presetableEffectViewModel)
    {
        _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        _getPropertySetterProvider =
            getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
        EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
        TimelineSelectionState =
            timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
        ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
        PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

        // Built here rather than injected, so the bypass helper is bound to this panel and to the
        // AI noise removal definition.
        BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
        PropertiesExpander = new PropertiesExpander();
    }

    public EffectDef EffectDef => EffectCollections.AINoiseRemovalDef;

    public double Amount
    {
        get => _amount;
        set
        {
            // Forwards only when SetProperty reports a change, so assigning the current value
            // again sends nothing to the panel; a new value of 50 is sent as 0.5.
            if (SetProperty(ref _amount, value))
            {
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.AINoiseRemovalAmount, _amount / 100.0,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.ValueChanged));
            }
        }
    }

    public bool IsAmountRevertable
    {
        get => _isAmountRevertable;
        set => SetProperty(ref _isAmountRevertable, value);
    }

    /// <summary>
    /// Created on first access and cached; its can-execute always returns true, so revertibility is
    /// tracked only through IsAmountRevertable.
    /// </summary>
    public ICommand RevertAmountCommand => _revertAmountCommand ?? (_revertAmountCommand = new RelayCommand(() =>
        _propertiesPanel.RevertPropertyValue(PropertyType.AINoiseRemovalAmount,
            _getPropertySetterProvider.GetRevertPropertySetter()), () => true));

    /// <summary>
    /// The flag becomes false whenever the amount type is absent from the set; a null sequence
    /// makes LINQ Contains throw.
    /// </summary>
    public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
    {
        IsAmountRevertable = revertableProperties.Contains(PropertyType.AINoiseRemovalAmount);
    }

    /// <summary>
    /// Only ever collapses; passing false leaves the expander as it is rather than expanding it.
    /// </summary>
    public void UpdatePropertiesExpander(bool shouldCollapseEffect)
    {
        if (shouldCollapseEffect)
        {
            PropertiesExpander.IsExpanded = false;
        }
    }
}
