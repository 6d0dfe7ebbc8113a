/*
 * Backs the properties panel section for the left-click ripple cursor effect, with four editable
 * values: size, intensity, duration and show-before. Each setter, on a real change, sends its
 * value to the shared IPropertiesPanel with an Effect-category setter from
 * IGetPropertySetterProvider. Each value also has an Is...Revertable flag, refreshed by
 * UpdateRevertableProperties, and a lazily created revert command. RevertAll reverts all four
 * property types in one call under the name "LeftClickRipple". The structure follows the rings
 * view model above but has no colour, opacity or width.
 */
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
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
    public class LeftClickRippleViewModel : ViewModelBase, ILeftClickRippleViewModel, IControlCommandCombinerProvider
    {
        /// <summary>
        /// Receives every value change and revert request made by this class.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Asked for a new setter on each change or revert:
        /// GetPropertySetter(PropertyCategory.Effect) when editing, GetRevertPropertySetter() when
        /// reverting.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public LeftClickRippleViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IControlCommandCombiner controlCommandCombiner,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Null checks run in parameter order, so the first missing dependency is the one
            // reported in the ArgumentNullException.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Needs _propertiesPanel already assigned, since the field's value is handed over
            // here; EffectDef resolves to the ripple definition.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        public InteropDependencies.Effects.EffectDef EffectDef => EffectCollections.LeftClickRippleDef;

        private double _size;
        public double Size
        {
            get => _size;
            set
            {
                // The panel is updated only when SetProperty reports a change, so assigning the
                // current size again sends nothing.
                if (SetProperty(ref _size, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRipple_Size, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isSizeRevertable;
        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        private double _intensity;
        public double Intensity
        {
            get => _intensity;
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    // Intensity is passed through unscaled, unlike the rings' opacity, which is
                    // divided by 100.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRipple_Intensity, _intensity, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isIntensityRevertable;
        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        private double _duration;
        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Duration is written to the ExpandFrameCount property type, unchanged.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRipple_ExpandFrameCount, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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
        /// Three-valued: only true and false reach the panel, while null is just stored.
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
                        // true becomes 25 and false becomes 100 for the display layer adjustment,
                        // the same mapping the rings view model uses.
                        _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickRipple_DisplayLayerAdjustment, _shouldShowBefore.Value ? 25d : 100d, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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

        private void RevertAll()
        {
            // Lists the four ripple property types; a new value property must be added here as
            // well as in UpdateRevertableProperties, or revert-all will skip it.
            var properties = new List<PropertyType>()
            {
                  PropertyType.LeftClickRipple_Size,
                  PropertyType.LeftClickRipple_Intensity,
                  PropertyType.LeftClickRipple_ExpandFrameCount,
                  PropertyType.LeftClickRipple_DisplayLayerAdjustment
            };
            // The effect name is given as a literal string, separate from EffectDef.
            _propertiesPanel.RevertEffect("LeftClickRipple", properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand? _revertAllCommand;
        /// <summary>
        /// Built on first access and cached; can-execute always returns true.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??= new RelayCommand(() => RevertAll(), () => true);

        private ICommand? _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickRipple_Size, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand? _revertIntensityCommand;
        public ICommand RevertIntensityCommand => _revertIntensityCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickRipple_Intensity, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand? _revertDurationCommand;
        public ICommand RevertDurationCommand => _revertDurationCommand ??= new RelayCommand(() =>
        {
            // Reverts ExpandFrameCount, the property type Duration writes.
            _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickRipple_ExpandFrameCount, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        private ICommand? _revertShouldShowBeforeCommand;
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickRipple_DisplayLayerAdjustment, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        /// <summary>
        /// Each flag is true only if its property type appears in the sequence, so an empty
        /// sequence clears all four and a null one throws ArgumentNullException from Contains. The
        /// sequence is enumerated once per flag.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsSizeRevertable = revertableProperties.Contains(PropertyType.LeftClickRipple_Size);
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.LeftClickRipple_Intensity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.LeftClickRipple_ExpandFrameCount);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.LeftClickRipple_DisplayLayerAdjustment);
        }
    }
}
