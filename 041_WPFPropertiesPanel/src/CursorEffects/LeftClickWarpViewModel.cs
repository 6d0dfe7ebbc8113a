/*
 * Binds the left-click warp effect's size, intensity, duration and show-before flag to a
 * properties panel. Each value setter stores its value through SetProperty and, only when that
 * call returns true, writes it to the panel with the effect-category setter. Revert commands pass
 * one property type, or all four at once, back to the panel with the revert setter.
 * UpdateRevertableProperties sets the four Is...Revertable flags from the panel's list of
 * revertable types.
 */
using System;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.PropertiesPanel;
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;
using Theming.Colors;
using WPFCommonViewModel.Command;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.CursorEffects
{
    /// <summary>
    /// Implements the warp view-model interface and exposes ControlCommandCombiner through
    /// IControlCommandCombinerProvider; the injected services are handed out as given through
    /// get-only properties.
    /// </summary>
    public class LeftClickWarpViewModel : ViewModelBase, ILeftClickWarpViewModel,
        IControlCommandCombinerProvider
    {
        /// <summary>
        /// Receives every value write and every revert made by this class.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Asked for a setter on every write or revert; edits use the effect-category setter and
        /// reverts use GetRevertPropertySetter(), with no caching here.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public LeftClickWarpViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IControlCommandCombiner controlCommandCombiner,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // A null dependency throws ArgumentNullException naming that parameter, so the object
            // is never fully built.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider =
                getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));

            TimelineSelectionState =
                timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ??
                                       throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ??
                                     throw new ArgumentNullException(nameof(controlCommandCombiner));
            PresetableEffectViewModel = presetableEffectViewModel ??
                                         throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Built here from the same panel and this effect's definition; EffectDef can be read
            // this early because it uses no constructor-assigned field.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            // Each instance gets its own expander.
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// The warp effect definition that this view model edits and that the bypass view model
        /// receives.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.LeftClickWarpDef;

        private double _size;
        public double Size
        {
            get => _size;
            set
            {
                // The panel is written to only when SetProperty returns true.
                if (SetProperty(ref _size, value))
                {
                    // Size is sent as stored, with no scaling.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarp_Size,
                        _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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
                    // Intensity is sent unscaled, unlike a value that is divided before sending.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarp_Intensity,
                        _intensity, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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
                    // Duration is sent unscaled.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarp_Duration,
                        _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isDurationRevertable;
        public bool IsDurationRevertable
        {
            get => _isDurationRevertable;
            set => SetProperty(ref _isDurationRevertable, value);
        }

        private bool? _shouldShowBefore;
        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                // A null value is kept in the field but nothing is written to the panel; only true
                // or false are sent.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    // True is sent as 25 and false as 100.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickWarp_ShowBeforeClick,
                        _shouldShowBefore.Value ? 25d : 100d,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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
            // The four warp properties; unlike the target effect there are no colour channels to
            // add.
            var list = new List<PropertyType>()
            {
                PropertyType.LeftClickWarp_Size,
                PropertyType.LeftClickWarp_Intensity,
                PropertyType.LeftClickWarp_Duration,
                PropertyType.LeftClickWarp_ShowBeforeClick
            };
            // Reverts the whole effect under the name "LeftClickWarp" with the revert setter
            // rather than the effect-category setter.
            _propertiesPanel.RevertEffect("LeftClickWarp", list, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand? _revertAllCommand;
        /// <summary>
        /// Created on first read and cached in the backing field, so later reads return the same
        /// RelayCommand; its can-execute delegate always returns true.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??
                                            (_revertAllCommand = new RelayCommand(RevertAll, () => true));


        private ICommand? _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ??
                                             (_revertSizeCommand = new RelayCommand(
                                                 () =>
                                                 {
                                                     // Each single-property revert passes only its own
                                                     // type, with the same revert setter RevertAll uses.
                                                     _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickWarp_Size, 
                                                         _getPropertySetterProvider.GetRevertPropertySetter());
                                                 }, () => true));

        private ICommand? _revertIntensityCommand;
        public ICommand RevertIntensityCommand => _revertIntensityCommand ??
                                                  (_revertIntensityCommand = new RelayCommand(
                                                      () =>
                                                      {
                                                           _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickWarp_Intensity, 
                                                              _getPropertySetterProvider.GetRevertPropertySetter());
                                                      }, () => true));

        private ICommand? _revertDurationCommand;
        public ICommand RevertDurationCommand => _revertDurationCommand ??
                                                 (_revertDurationCommand = new RelayCommand(
                                                     () =>
                                                     {
                                                         _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickWarp_Duration, 
                                                             _getPropertySetterProvider.GetRevertPropertySetter());
                                                     }, () => true));

        private ICommand? _revertShouldShowBeforeCommand;
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??
                                                         (_revertShouldShowBeforeCommand = new RelayCommand(
                                                             () =>
                                                             {
                                                                 // The value reverted here is the 25-or-100 number
                                                                 // written by the ShouldShowBefore setter.
                                                                 _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickWarp_ShowBeforeClick, 
                                                                     _getPropertySetterProvider.GetRevertPropertySetter());
                                                             }, () => true));

        /// <summary>
        /// Each flag is recomputed from the input, so a type absent from it clears that flag. The
        /// input is enumerated four times, once per flag, and must be re-enumerable; a null
        /// argument makes the first Contains call throw ArgumentNullException.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsSizeRevertable = revertableProperties.Contains(PropertyType.LeftClickWarp_Size);
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.LeftClickWarp_Intensity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.LeftClickWarp_Duration);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.LeftClickWarp_ShowBeforeClick);
        }
    }
}
