/*
 * Backs the editor for the right-click warp effect, which has four values: size, intensity,
 * duration and a nullable show-before flag. Each setter writes to the properties panel through the
 * effects-category setter, but only when the value actually changes. The revertable flags are
 * pushed in from outside through UpdateRevertableProperties and never write anything back. Cached,
 * always-enabled revert commands undo one property, or all four at once, with the revert setter.
 * No colour is involved, so every property maps to exactly one panel value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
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
    /// Besides the warp-effect contract, it exposes a command combiner; the bypass and expander
    /// helpers are created here rather than injected.
    /// </summary>
    public class RightClickWarpViewModel : ViewModelBase, IRightClickWarpViewModel, IControlCommandCombinerProvider
    {
        /// <summary>
        /// The panel receives every write and revert, and the provider supplies the
        /// effects-category setter for edits and the revert setter for reverts.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Each value field is paired with a revertable flag; changing a flag never touches the
        /// panel.
        /// </summary>
        private double _size;
        private bool _isSizeRevertable;
        private double _intensity;
        private bool _isIntensityRevertable;
        private double _duration;
        private bool _isDurationRevertable;
        /// <summary>
        /// Null can be stored and is change-notified, but it is never sent to the panel.
        /// </summary>
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        /// <summary>
        /// Each command is created on its first read and cached, so later reads return the same
        /// instance.
        /// </summary>
        private ICommand? _revertAllCommand;
        private ICommand? _revertSizeCommand;
        private ICommand? _revertIntensityCommand;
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

        public RightClickWarpViewModel(
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IControlCommandCombiner controlCommandCombiner,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Every injected dependency is required, and a null argument throws
            // ArgumentNullException before any helper is built.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // EffectDef reads a static definition, so it is usable here before its declaration;
            // the bypass helper is bound to this panel and the warp effect.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        public EffectDef EffectDef => EffectCollections.RightClickWarpDef;

        public double Size
        {
            get => _size;
            set
            {
                // The panel is written only when SetProperty returns true, so assigning the size
                // it already holds sends nothing.
                if (SetProperty(ref _size, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effects));
                }
            }
        }

        public bool IsSizeRevertable
        {
            get => _isSizeRevertable;
            set => SetProperty(ref _isSizeRevertable, value);
        }

        public double Intensity
        {
            get => _intensity;
            set
            {
                if (SetProperty(ref _intensity, value))
                {
                    // Intensity is sent unscaled, so 40 is written as 40.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpIntensity, _intensity, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effects));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value);
        }

        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Duration is also sent unscaled.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effects));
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
                // but sends nothing, so the panel keeps its previous value.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickWarpShowBefore, _shouldShowBefore.Value ? 25.0 : 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effects));
                }
            }
        }

        public bool IsShouldShowBeforeRevertable
        {
            get => _isShouldShowBeforeRevertable;
            set => SetProperty(ref _isShouldShowBeforeRevertable, value);
        }

        /// <summary>
        /// Reverts all four warp properties as one effect-level revert keyed by the name
        /// "RightClickWarp".
        /// </summary>
        private void RevertAll()
        {
            var properties = new List<PropertyType>
            {
                PropertyType.RightClickWarpSize,
                PropertyType.RightClickWarpIntensity,
                PropertyType.RightClickWarpDuration,
                PropertyType.RightClickWarpShowBefore
            };
            // Uses the revert setter rather than the effects-category setter used for edits.
            _propertiesPanel.RevertEffect("RightClickWarp", properties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Every revert command is always executable and reverts exactly one property, except
        /// RevertAll.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??= new RelayCommand(RevertAll, () => true);
        public ICommand RevertSizeCommand => _revertSizeCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickWarpSize, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);
        public ICommand RevertIntensityCommand => _revertIntensityCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickWarpIntensity, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);
        public ICommand RevertDurationCommand => _revertDurationCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickWarpDuration, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickWarpShowBefore, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true);

        /// <summary>
        /// Each flag is true exactly when its own property appears in the list, and properties of
        /// other effects match nothing. The sequence is enumerated four times, and a null argument
        /// makes the LINQ calls throw.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsSizeRevertable = revertableProperties.Contains(PropertyType.RightClickWarpSize);
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.RightClickWarpIntensity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickWarpDuration);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickWarpShowBefore);
        }
    }
}
