/*
 * Creates source effect view models, passing each the same six services this factory receives, so
 * every editor it makes shares the panel gate, the timeline selection state, the command combiner,
 * the effect modifier, the setter provider and the palette factory. The factory keeps no state
 * beyond those services and makes a new view model on every call, handing over the effect
 * definition it is given.
 */
using System;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using Theming.Colors;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.Effects
{
    /// <summary>
    /// Builds source effect editors that change and revert their effect through the properties
    /// panel gate.
    /// </summary>
    public class DynamicEffectViewModelFactory : IDynamicEffectViewModelFactory
    {
        private readonly IPropertiesPanel _propertiesPanelGate;
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IControlCommandCombiner _controlCommandCombiner;
        private readonly IEffectModifier _effectModifier;
        private readonly IGetPropertySetterProvider _propertySetterProvider;
        private readonly IThemeColorPaletteFactory _themeColorPaletteFactory;

        public DynamicEffectViewModelFactory(IPropertiesPanel propertiesPanelGate,
                                             ITimelineSelectionState timelineSelectionState,
                                             IControlCommandCombiner controlCommandCombiner,
                                             IEffectModifier effectModifier,
                                             IGetPropertySetterProvider propertySetterProvider,
                                             IThemeColorPaletteFactory themeColorPaletteFactory)
        {
            // All six services are checked here, so a missing one fails when the factory is built,
            // not when the first effect editor is made.
            _propertiesPanelGate = propertiesPanelGate ?? throw new ArgumentNullException(nameof(propertiesPanelGate));
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _controlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            _effectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
            _themeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
        }

        /// <summary>
        /// Returns a new view model on each call; no created editor is cached or tracked, so two
        /// calls with the same definition give two separate editors.
        /// </summary>
        public SourceEffectViewModel CreateSourceEffectViewModel(SourceEffectDef sourceEffectDef)
        {
            return new SourceEffectViewModel(sourceEffectDef, _propertiesPanelGate, _timelineSelectionState, _controlCommandCombiner,
                                             _effectModifier, _propertySetterProvider, _themeColorPaletteFactory);
        }
    }
}
