/*
 * Backs the properties panel section for the left-click rings cursor effect, whose editable values
 * are colour, opacity, size, width, duration and show-before. Each value lives in a field. When
 * its setter sees a real change, the setter converts the value and sends it to the shared
 * IPropertiesPanel, along with an Effect-category setter obtained from IGetPropertySetterProvider.
 * Each value also has an Is...Revertable flag, recalculated by UpdateRevertableProperties from a
 * caller-supplied list, and a lazily built command that asks the panel to revert the matching
 * property types. RevertAll reverts every property type of the effect in one call under the name
 * "LeftClickRings".
 */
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
    public class LeftClickRingsViewModel : ViewModelBase, ILeftClickRingsViewModel, IControlCommandCombinerProvider
    {
        /// <summary>
        /// Panel that receives every value change and revert request made by this class; all
        /// setters and commands go through it.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the setter object passed with each panel call:
        /// GetPropertySetter(PropertyCategory.Effect) for edits and GetRevertPropertySetter() for
        /// reverts. It is asked again on every change rather than the result being cached.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public LeftClickRingsViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IControlCommandCombiner controlCommandCombiner,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Every dependency is checked here, so a missing service fails at construction with an
            // ArgumentNullException naming the parameter, rather than later on the first edit or
            // revert.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Must stay after the _propertiesPanel assignment above, because the field's current
            // value is handed to the bypass view model; EffectDef here is the fixed rings
            // definition from EffectCollections.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Identifies which effect this view model edits; the constructor reads it to wire up the
        /// bypass view model.
        /// </summary>
        public InteropDependencies.Effects.EffectDef EffectDef => EffectCollections.LeftClickRingsDef;

        private Color _color;
        public Color Color
        {
            get => _color;
            set
            {
                // The panel is written only when SetProperty reports a changed value, so assigning
                // the same colour again sends nothing.
                if (SetProperty(ref _color, value))
                {
                    // Each 0–255 byte channel is scaled to 0–1 before sending, e.g. R=255 gives
                    // 1.0 and G=128 gives about 0.502; the alpha channel is not included.
                    var properties = new Dictionary<PropertyType, double>
                    {
                        {PropertyType.LeftClickRing_R , value.R / 255d},
                        {PropertyType.LeftClickRing_G, value.G / 255d},
                        {PropertyType.LeftClickRing_B, value.B / 255d}
                    };

                    // All three channels go to the panel in one call together with a single
                    // Effect-category setter.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(properties, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        /// <summary>
        /// Starts true, unlike the other flags, and nothing in this class changes it.
        /// </summary>
        private bool _shouldShowColorSwatch = true;
        public bool ShouldShowColorSwatch
        {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }

        /// <summary>
        /// Set by UpdateRevertableProperties when any of the three colour channels appears in the
        /// revertable list.
        /// </summary>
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
                    // Opacity is held as a percentage and divided by 100 for the panel, e.g. 75 is
                    // sent as 0.75.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRing_Opacity, _opacity / 100d, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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
                    // Size is sent unscaled, as the raw double held in the field; Width below
                    // works the same way.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRing_Size, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isSizeRevertable;
        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        private double _width;
        public double Width
        {
            get => _width;
            set
            {
                if (SetProperty(ref _width, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRing_Width, _width, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isWidthRevertable;
        public bool IsWidthRevertable
        {
            get => _isWidthRevertable;
            set => SetProperty(ref _isWidthRevertable, value);
        }

        private double _duration;
        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Duration maps to the LeftClickRing_ExpandFrameCount property type and is
                    // passed unchanged.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRing_ExpandFrameCount, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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
        /// Three-valued: true and false are sent to the panel, while null is only stored.
        /// </summary>
        private bool? _shouldShowBefore;
        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                if (SetProperty(ref _shouldShowBefore, value))
                {
                    if (_shouldShowBefore.HasValue)
                    {
                        // true is sent as 25 and false as 100 for the display layer adjustment;
                        // these are the only two values this setter can produce.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRing_DisplayLayerAdjustment, _shouldShowBefore.Value ? 25d : 100d, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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

        /// <summary>
        /// Returns a new list on each call. It is shared by RevertAll, RevertColorCommand and
        /// UpdateRevertableProperties, so the three colour channels are named in one place.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType>
            {
                PropertyType.LeftClickRing_R,
                PropertyType.LeftClickRing_G,
                PropertyType.LeftClickRing_B
            };
        }

        private void RevertAll()
        {
            // Five single-value property types plus the three colour channels, eight in all; a new
            // property must be added here or revert-all will skip it.
            var properties = new List<PropertyType>()
            {
                  PropertyType.LeftClickRing_Opacity,
                  PropertyType.LeftClickRing_Size,
                  PropertyType.LeftClickRing_Width,
                  PropertyType.LeftClickRing_ExpandFrameCount,
                  PropertyType.LeftClickRing_DisplayLayerAdjustment
            }.Concat(ColorProperties());

            // The effect name passed here is a literal string separate from EffectDef, so changing
            // one does not change the other.
            _propertiesPanel.RevertEffect("LeftClickRings", properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand? _revertAllCommand;
        /// <summary>
        /// Created on first read and reused afterwards; the can-execute delegate always returns
        /// true, so the command is never disabled.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??= new RelayCommand(() => RevertAll(), () => true);

        private ICommand? _revertColorCommand;
        /// <summary>
        /// Reverts R, G and B together, matching how the Color setter writes them as one group.
        /// </summary>
        public ICommand RevertColorCommand => _revertColorCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand? _revertOpacityCommand;
        public ICommand RevertOpacityCommand => _revertOpacityCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickRing_Opacity, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand? _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickRing_Size, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand? _revertWidthCommand;
        public ICommand RevertWidthCommand => _revertWidthCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickRing_Width, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand? _revertDurationCommand;
        public ICommand RevertDurationCommand => _revertDurationCommand ??= new RelayCommand(() =>
        {
            // Duration's revert targets ExpandFrameCount, the same property type its setter
            // writes.
            _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickRing_ExpandFrameCount, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand? _revertShouldShowBeforeCommand;
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickRing_DisplayLayerAdjustment, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        /// <summary>
        /// Recomputes all six revertable flags from the given sequence. A type absent from it sets
        /// its flag to false, an empty sequence clears every flag, and a null argument throws
        /// ArgumentNullException from the LINQ calls. The sequence is enumerated once per flag.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // True if at least one of R, G or B is in the list, so a single changed channel makes
            // the whole colour revertable.
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.LeftClickRing_Opacity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.LeftClickRing_ExpandFrameCount);
            IsWidthRevertable = revertableProperties.Contains(PropertyType.LeftClickRing_Width);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.LeftClickRing_Size);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.LeftClickRing_DisplayLayerAdjustment);
        }
    }
}
