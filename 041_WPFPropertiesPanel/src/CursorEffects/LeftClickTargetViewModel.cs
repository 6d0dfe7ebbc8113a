/*
 * Binds the left-click target effect's settings (colour, opacity, size, ring count, duration and a
 * show-before flag) to a properties panel. Each value setter stores its value through SetProperty
 * and, only when that call returns true, converts the value and writes it to the panel with the
 * effect-category setter. Revert commands hand property types back to the panel with the revert
 * setter, either one property at a time or all eight at once. UpdateRevertableProperties turns the
 * panel's list of revertable property types into the Is...Revertable flags. All collaborators
 * arrive through the constructor and are kept for the instance's lifetime.
 */
using System;
using InteropDependencies.Effects;
using InteropDependencies.Project;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.PropertiesPanel;
using System.Windows.Media;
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
    /// Implements the target view-model interface and exposes ControlCommandCombiner through
    /// IControlCommandCombinerProvider; the injected services are handed out as given through the
    /// public get-only properties.
    /// </summary>
    public class LeftClickTargetViewModel : ViewModelBase, ILeftClickTargetViewModel,
        IControlCommandCombinerProvider
    {
        /// <summary>
        /// Every value write and every revert in this class goes through this panel.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Asked for a setter on each write or revert: GetPropertySetter(PropertyCategory.Effect)
        /// for edits and GetRevertPropertySetter() for reverts. Neither result is cached here.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public LeftClickTargetViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IControlCommandCombiner controlCommandCombiner,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Each dependency is checked on entry, so a null argument throws ArgumentNullException
            // naming that parameter and the object is never fully built.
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

            // Built here rather than injected, from the same panel and this effect's definition.
            // EffectDef can be read this early because it uses no field assigned in the
            // constructor.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            // Each view model gets its own expander instance.
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Identifies the effect definition this view model edits; it is passed to
        /// BypassableEffectViewModel in the constructor.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.LeftClickTargetDef;

        private Color _color;
        public Color Color
        {
            get => _color;
            set
            {
                // The panel is written to only when SetProperty returns true for the new colour.
                if (SetProperty(ref _color, value))
                {
                    // Channels are scaled from bytes to the 0..1 range the panel receives: R = 255
                    // gives 1.0, R = 128 gives about 0.502 and R = 0 gives 0.0. The alpha channel
                    // is not sent.
                    var dict = new Dictionary<PropertyType, double>()
                    {
                        { PropertyType.LeftClickTarget_R, value.R / 255.0 },
                        { PropertyType.LeftClickTarget_G, value.G / 255.0 },
                        { PropertyType.LeftClickTarget_B, value.B / 255.0 }
                    };
                    // All three channels go to the panel in one call rather than three separate
                    // writes.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(dict,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        /// <summary>
        /// Starts true; nothing in this class changes it after construction.
        /// </summary>
        private bool _shouldShowColorSwatch = true;
        public bool ShouldShowColorSwatch
        {
            get => _shouldShowColorSwatch;
            set => SetProperty(ref _shouldShowColorSwatch, value);
        }

        /// <summary>
        /// Set only by UpdateRevertableProperties in this class; it is true when any one of the R,
        /// G or B channels is revertable.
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
                    // The stored value is divided by 100 before it is sent, so 50 is written as
                    // 0.5 and 100 as 1.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTarget_Opacity,
                        _opacity / 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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
                    // Size is sent as stored, with no scaling.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTarget_Size,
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

        private int _rings;
        public int Rings
        {
            get => _rings;
            set
            {
                if (SetProperty(ref _rings, value))
                {
                    // The int ring count is widened to double for the double-valued panel call, so
                    // 3 is sent as 3.0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTarget_Numberofrings,
                        _rings, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isRingsRevertable;
        public bool IsRingsRevertable
        {
            get => _isRingsRevertable;
            set => SetProperty(ref _isRingsRevertable, value);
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
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTarget_Duration,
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
                // A null value is stored in the field but nothing is written to the panel; only
                // true or false reach it.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    // The flag maps to two fixed numbers: true is sent as 25 and false as 100.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickTarget_ShowBeforeClick,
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

        /// <summary>
        /// Returns a new list on each call, so RevertAll's Concat, the colour revert command and
        /// the Intersect in UpdateRevertableProperties never share one instance.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType>()
            {
                PropertyType.LeftClickTarget_R,
                PropertyType.LeftClickTarget_G,
                PropertyType.LeftClickTarget_B
            };
        }

        private void RevertAll()
        {
            // Five single-value properties plus the three colour channels from ColorProperties,
            // eight types in all. Concat is deferred, so the combined sequence is only produced
            // when the panel enumerates it.
            var list = new List<PropertyType>()
            {
                PropertyType.LeftClickTarget_Opacity,
                PropertyType.LeftClickTarget_Size,
                PropertyType.LeftClickTarget_Numberofrings,
                PropertyType.LeftClickTarget_Duration,
                PropertyType.LeftClickTarget_ShowBeforeClick
            }.Concat(ColorProperties());
            // Reverts the whole effect under the name "LeftClickTarget", using the revert setter
            // rather than the effect-category setter that edits use.
            _propertiesPanel.RevertEffect("LeftClickTarget", list, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand? _revertAllCommand;
        /// <summary>
        /// Created on first read and stored in the backing field, so every later read returns the
        /// same RelayCommand; its can-execute delegate always returns true.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??
                                            (_revertAllCommand = new RelayCommand(RevertAll, () => true));

        private ICommand? _revertColorCommand;

        public ICommand RevertColorCommand => _revertColorCommand ??
                                              (_revertColorCommand = new RelayCommand(
                                                  () =>
                                                  {
                                                      // Reverts the three colour channels together, the
                                                      // same group the Color setter writes in one call.
                                                      _propertiesPanel.RevertPropertyValues(ColorProperties(), 
                                                          _getPropertySetterProvider.GetRevertPropertySetter());
                                                  }, () => true));

        private ICommand? _revertOpacityCommand;
        public ICommand RevertOpacityCommand => _revertOpacityCommand ??
                                                (_revertOpacityCommand = new RelayCommand(
                                                    () =>
                                                    {
                                                        // Each single-property revert uses the same revert
                                                        // setter as RevertAll but passes only its own
                                                        // property type.
                                                        _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickTarget_Opacity, 
                                                            _getPropertySetterProvider.GetRevertPropertySetter());
                                                    }, () => true));

        private ICommand? _revertSizeCommand;
        public ICommand RevertSizeCommand => _revertSizeCommand ??
                                             (_revertSizeCommand = new RelayCommand(
                                                 () =>
                                                 {
                                                     _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickTarget_Size, 
                                                         _getPropertySetterProvider.GetRevertPropertySetter());
                                                 }, () => true));

        private ICommand? _revertRingsCommand;
        public ICommand RevertRingsCommand => _revertRingsCommand ??
                                              (_revertRingsCommand = new RelayCommand(
                                                  () =>
                                                  {
                                                      _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickTarget_Numberofrings, 
                                                          _getPropertySetterProvider.GetRevertPropertySetter());
                                                  }, () => true));

        private ICommand? _revertDurationCommand;
        public ICommand RevertDurationCommand => _revertDurationCommand ??
                                                 (_revertDurationCommand = new RelayCommand(
                                                     () =>
                                                     {
                                                         _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickTarget_Duration, 
                                                             _getPropertySetterProvider.GetRevertPropertySetter());
                                                     }, () => true));

        private ICommand? _revertShouldShowBeforeCommand;
        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??
                                                         (_revertShouldShowBeforeCommand = new RelayCommand(
                                                             () =>
                                                             {
                                                                 // The value reverted here is the 25-or-100 number
                                                                 // that the ShouldShowBefore setter writes.
                                                                 _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickTarget_ShowBeforeClick, 
                                                                     _getPropertySetterProvider.GetRevertPropertySetter());
                                                             }, () => true));

        /// <summary>
        /// Each flag is recomputed from scratch, so a type missing from the input clears its flag.
        /// The input is enumerated once per flag, six times, so it must be re-enumerable; a null
        /// argument makes the first LINQ call throw ArgumentNullException.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Intersect keeps only channel types found in both sequences, so one revertable
            // channel is enough: an input holding only LeftClickTarget_G still sets
            // IsColorRevertable to true.
            IsColorRevertable = revertableProperties.Intersect(ColorProperties()).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.LeftClickTarget_Opacity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.LeftClickTarget_Duration);
            IsRingsRevertable = revertableProperties.Contains(PropertyType.LeftClickTarget_Numberofrings);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.LeftClickTarget_Size);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.LeftClickTarget_ShowBeforeClick);
        }
    }
}
