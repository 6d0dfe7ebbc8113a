/*
 * Backs the left-click scope panel. Each editable value (color, opacity, size, duration,
 * show-before) is kept in a field. When SetProperty reports a change, the value is pushed into the
 * injected properties panel as one or more double property values, using the setter the provider
 * returns for the Effect category. Revert commands work the other way: they ask the panel to
 * restore property types using the provider's revert setter. UpdateRevertableProperties sets the
 * Is...Revertable flags from a list of property types. ColorProperties is shared by color
 * reverting, RevertAll and the revertable check, so the three channel types are defined in one
 * place.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.CursorEffects
{
    /// <summary>
    /// The fields below are the view's own copy of the values. Changes reach the effect only
    /// through _propertiesPanel calls in the setters and commands.
    /// </summary>
    public class LeftClickScopeViewModel : ViewModelBase, ILeftClickScopeViewModel, IControlCommandCombinerProvider
    {
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public LeftClickScopeViewModel(WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState, IThemeColorPaletteFactory themeColorPaletteFactory, IControlCommandCombiner controlCommandCombiner,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Every dependency is required, and a null argument throws ArgumentNullException
            // before any helper object is built.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // This is built after the null checks because it takes _propertiesPanel. EffectDef is
            // always LeftClickScopeDef, so every instance passes the same definition.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();

        }

        public IEffectModifier EffectModifier { get; }

        public EffectDef EffectDef => EffectCollections.LeftClickScopeDef;

        private Color _color;
        public Color Color
        {
            get => _color;
            set
            {
                // The panel is written only when SetProperty returns true, so a set that
                // SetProperty treats as no change sends nothing.
                if (SetProperty(ref _color, value))
                {
                    // Channel bytes 0 to 255 become fractions from 0 to 1. For example, R=255,
                    // G=128, B=0 sends 1.0, about 0.502 and 0.0. The alpha byte is not sent.
                    var propertyTypeToValueMap = new Dictionary<PropertyType, double>
                    {
                        { PropertyType.LeftClickR, value.R/255.0d },
                        { PropertyType.LeftClickG, value.G/255.0d },
                        { PropertyType.LeftClickB, value.B/255.0d },
                    };

                    // All three channels go to the panel in a single call with a single setter,
                    // not as three separate changes.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(propertyTypeToValueMap, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        /// <summary>
        /// This starts true, and nothing in this class changes it, so only outside callers toggle
        /// it.
        /// </summary>
        private bool _shouldShowColorSwatch = true;
        public bool ShouldShowColorSwatch
        {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }

        private bool _isColorRevertable;
        public bool IsColorRevertable
        {
            get => _isColorRevertable;
            set => SetProperty(ref _isColorRevertable, value);
        }

        private double _opacity;
        public double Opacity
        {
            get => _opacity;
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // Opacity is held in hundredths, so setting 40 sends 0.4 to LeftClickOpacity.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickOpacity, _opacity / 100.0d, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isOpacityRevertable;
        public bool IsOpacityRevertable
        {
            get => _isOpacityRevertable;
            set => SetProperty(ref _isOpacityRevertable, value);
        }

        private double _size;
        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size is sent as-is, with no scaling, unlike Opacity.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isSizeRevertable;
        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        private double _duration;
        public double Duration
        {
            get => _duration;
            set
            {
                if(SetProperty(ref _duration, value))
                {
                    // Duration is also sent unscaled.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isDurationRevertable;
        public bool IsDurationRevertable
        {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        /// <summary>
        /// Null can be stored here, but the setter never writes it to the panel.
        /// </summary>
        private bool? _shouldShowBefore;
        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                if(SetProperty(ref _shouldShowBefore, value))
                {
                    // A null value is stored and goes through SetProperty, but nothing is sent, so
                    // the effect's property keeps its previous value.
                    if(_shouldShowBefore != null)
                    { 
                        // The flag becomes a double: true sends 25.0 and false sends 100.0.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickShouldShowBefore, _shouldShowBefore.Value ? 25.0d : 100.0d, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    }
                }
            }
        }

        private bool _isShouldShowBeforeRevertable;
        public bool IsShouldShowBeforeRevertable
        {
            get => _isShouldShowBeforeRevertable;
            set => SetProperty(ref _isShouldShowBeforeRevertable, value);
        }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IControlCommandCombiner ControlCommandCombiner { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// A new list is built on every call, so each caller gets its own sequence to enumerate or
        /// concatenate.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties() => new List<PropertyType> { PropertyType.LeftClickR, PropertyType.LeftClickG, PropertyType.LeftClickB };

        private void RevertAll()
        {
            // The four scalar types are followed by the three color channels, so RevertAll covers
            // every property this view model writes.
            var propertiesToRevert = new List<PropertyType>
                {
                    PropertyType.LeftClickOpacity,
                    PropertyType.LeftClickSize,
                    PropertyType.LeftClickDuration,
                    PropertyType.LeftClickShouldShowBefore,
                }
                .Concat(ColorProperties());

            // One RevertEffect call restores all seven types, keyed by the "LeftClickScope" name.
            // It uses the revert setter, not the Effect-category setter the value setters use.
            _propertiesPanel.RevertEffect("LeftClickScope", propertiesToRevert, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// The command is created on first read and cached through ??=. Its can-execute delegate
        /// always returns true, so it is never disabled.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??= new RelayCommand(RevertAll, () => true);

        private ICommand _revertColorCommand;
        /// <summary>
        /// All three channel types are reverted together, matching how the Color setter writes them
        /// as a group.
        /// </summary>
        public ICommand RevertColorCommand => _revertColorCommand ??= new RelayCommand(() => _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter()), () => true);

        private ICommand _revertOpacityCommand;
        public ICommand RevertOpacityCommand => _revertOpacityCommand ??= new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickOpacity, _getPropertySetterProvider.GetRevertPropertySetter()), () => true);

        private ICommand _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ??= new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickSize, _getPropertySetterProvider.GetRevertPropertySetter()), () => true);

        private ICommand _revertDurationCommand;
        public ICommand RevertDurationCommand => _revertDurationCommand ??= new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickDuration, _getPropertySetterProvider.GetRevertPropertySetter()), () => true);

        private ICommand _revertShouldShowBeforeCommand;
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??= new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickShouldShowBefore, _getPropertySetterProvider.GetRevertPropertySetter()), () => true);

        /// <summary>
        /// Each flag is recomputed from the given sequence, so a type missing from it clears that
        /// flag. The sequence is enumerated once per flag (five times), and a null argument throws
        /// from the LINQ calls.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Color counts as revertable if any single channel is listed. For example, a list
            // holding only LeftClickG sets IsColorRevertable to true.
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.LeftClickOpacity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.LeftClickDuration);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.LeftClickSize);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.LeftClickShouldShowBefore);
        }
    }
}
