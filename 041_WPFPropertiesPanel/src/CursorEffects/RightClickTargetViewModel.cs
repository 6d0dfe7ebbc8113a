/*
 * Backs the editor for the right-click target effect. It holds a colour, opacity, size, ring
 * count, duration and a nullable show-before flag, and whenever a setter sees a change it writes
 * the value straight to the properties panel through the effects-category property setter. The
 * revertable flags run the other way: they are set only through their own setters or through
 * UpdateRevertableProperties, which receives the properties the caller reports as revertable.
 * Lazily built revert commands send one property, the three colour channels, or everything to the
 * panel with the revert setter. Colour is stored in the panel as three channel properties, and
 * ColorProperties keeps those three together wherever they are reverted or checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Theming.Colors;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.DataTypes;
using WPFPropertiesPanel.Effects;
using WPFCommonFiles.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.CursorEffects
{
    /// <summary>
    /// Besides the target-effect contract, it exposes a command combiner; the bypass and expander
    /// helpers are created here rather than injected.
    /// </summary>
    public class RightClickTargetViewModel : ViewModelBase, IRightClickTargetViewModel, IControlCommandCombinerProvider
    {
        /// <summary>
        /// The panel receives every write and revert, and the provider supplies a setter on each
        /// call: the effects-category setter for edits and the revert setter for reverts.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Each value field is paired with a revertable flag; changing a flag never writes anything
        /// to the panel.
        /// </summary>
        private Color _color;
        private bool _isColorRevertable;
        private double _opacity;
        private bool _isOpacityRevertable;
        private double _size;
        private bool _isSizeRevertable;
        private int _rings;
        private bool _isRingsRevertable;
        private double _duration;
        private bool _isDurationRevertable;
        /// <summary>
        /// Null can be stored and is change-notified, but it is never sent to the panel.
        /// </summary>
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;
        /// <summary>
        /// Starts true and is purely a display flag: its setter notifies but writes nothing to the
        /// panel.
        /// </summary>
        private bool _shouldShowColorSwatch = true;

        /// <summary>
        /// Each command is created on its first read and cached, so later reads return the same
        /// instance.
        /// </summary>
        private ICommand? _revertAllCommand;
        private ICommand? _revertColorCommand;
        private ICommand? _revertOpacityCommand;
        private ICommand? _revertSizeCommand;
        private ICommand? _revertRingsCommand;
        private ICommand? _revertDurationCommand;
        private ICommand? _revertShouldShowBeforeCommand;

        /// <summary>
        /// These collaborators are only exposed; no member of this class calls them.
        /// </summary>
        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public RightClickTargetViewModel(
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IControlCommandCombiner controlCommandCombiner,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Every injected dependency is required, and a null argument throws
            // ArgumentNullException naming it before any helper is built.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // EffectDef reads a static definition, so it is already usable here even though it is
            // declared below; the bypass helper is bound to this panel and this effect.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        public EffectDef EffectDef => EffectCollections.RightClickTargetDef;

        public Color Color
        {
            get => _color;
            set
            {
                // The panel is written only when SetProperty returns true, so assigning the colour
                // it already holds sends nothing.
                if (SetProperty(ref _color, value))
                {
                    // Channels are scaled from 0–255 to 0–1, e.g. R = 128 becomes 128 / 255 ≈
                    // 0.502; alpha is not sent, and all three channels go to the panel in a single
                    // call.
                    var propertyValues = new Dictionary<PropertyType, double>
                    {
                        { PropertyType.RightClickColorR, value.R / 255.0 },
                        { PropertyType.RightClickColorG, value.G / 255.0 },
                        { PropertyType.RightClickColorB, value.B / 255.0 }
                    };
                    _propertiesPanel.ChangeEffectDoublePropertyValues(propertyValues, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effects));
                }
            }
        }

        public bool ShouldShowColorSwatch
        {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }

        public bool IsColorRevertable
        {
            get => _isColorRevertable;
            set => SetProperty(ref _isColorRevertable, value);
        }

        public double Opacity
        {
            get => _opacity;
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // Opacity is divided by 100 before sending, so a value of 75 is written as
                    // 0.75.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickOpacity, _opacity / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effects));
                }
            }
        }

        public bool IsOpacityRevertable
        {
            get => _isOpacityRevertable;
            set => SetProperty(ref _isOpacityRevertable, value);
        }

        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size is sent to the panel unscaled.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effects));
                }
            }
        }

        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        public int Rings
        {
            get => _rings;
            set
            {
                if (SetProperty(ref _rings, value))
                {
                    // The int ring count widens to double implicitly, so 3 is sent as 3.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRings, _rings, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effects));
                }
            }
        }

        public bool IsRingsRevertable
        {
            get => _isRingsRevertable;
            set => SetProperty(ref _isRingsRevertable, value);
        }

        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Duration is also sent unscaled.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effects));
                }
            }
        }

        public bool IsDurationRevertable
        {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                // True is written as 25.0 and false as 100.0. A change to null updates the field
                // and notifies, but sends nothing, so the panel keeps its last value.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickShowBefore, _shouldShowBefore.Value ? 25.0 : 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effects));
                }
            }
        }

        public bool IsShouldShowBeforeRevertable
        {
            get => _isShouldShowBeforeRevertable;
            set => SetProperty(ref _isShouldShowBeforeRevertable, value);
        }

        /// <summary>
        /// Single source for the three colour-channel properties, used by RevertAll, the colour
        /// revert command and the colour revertable check, so colour always acts as one unit; a new
        /// list is built on each call.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType> { PropertyType.RightClickColorR, PropertyType.RightClickColorG, PropertyType.RightClickColorB };
        }

        /// <summary>
        /// Reverts the five scalar properties plus the three colour channels, eight in all, as one
        /// effect-level revert keyed by the name "RightClickTarget", using the revert setter rather
        /// than the effects setter.
        /// </summary>
        private void RevertAll()
        {
            var properties = new List<PropertyType>
            {
                PropertyType.RightClickOpacity,
                PropertyType.RightClickSize,
                PropertyType.RightClickRings,
                PropertyType.RightClickDuration,
                PropertyType.RightClickShowBefore
            }.Concat(ColorProperties());
            _propertiesPanel.RevertEffect("RightClickTarget", properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Every revert command is always executable; the colour command reverts all three channels
        /// in one call.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??= new RelayCommand(RevertAll, () => true);
        public ICommand RevertColorCommand => _revertColorCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);
        public ICommand RevertOpacityCommand => _revertOpacityCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickOpacity, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);
        public ICommand RevertSizeCommand => _revertSizeCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickSize, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);
        public ICommand RevertRingsCommand => _revertRingsCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRings, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);
        public ICommand RevertDurationCommand => _revertDurationCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickDuration, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickShowBefore, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        /// <summary>
        /// Sets every flag from a single list. Colour is revertable when any of its three channels
        /// appears, and each other flag is set when its own property appears. Entries for other
        /// effects match nothing. The sequence is enumerated six times, and a null argument makes
        /// the LINQ calls throw.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.RightClickOpacity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickDuration);
            IsRingsRevertable = revertableProperties.Contains(PropertyType.RightClickRings);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.RightClickSize);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickShowBefore);
        }
    }
}
