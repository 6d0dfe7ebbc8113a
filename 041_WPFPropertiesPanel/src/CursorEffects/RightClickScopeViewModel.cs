/*
 * Backs the properties panel editor for the right-click scope cursor effect, which has a colour,
 * opacity, size, duration and a show-before flag. Each bound property keeps a local copy of its
 * value, and when a setter's SetProperty call returns true the value is converted to the panel's
 * double scale and pushed through _propertiesPanel with the effect-category property setter.
 * Revert commands ask the panel to restore one property, the three colour channels together, or
 * the whole effect, always through the revert property setter. UpdateRevertableProperties takes a
 * list of revertable property types and sets the matching Is...Revertable flags from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.ViewModel;
using Theming.Colors;
using WPFPropertiesPanel.Presets;
using InteropDependencies.Project;
using InteropDependencies.Effects;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;


namespace WPFPropertiesPanel.CursorEffects
{
    public class RightClickScopeViewModel : ViewModelBase, IRightClickScopeViewModel, IControlCommandCombinerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Local copies of the edited values; getters return these fields and never read back from
        /// the panel, so they change only when a setter runs.
        /// </summary>
        private Color _color;
        private bool _isColorRevertable;
        private double _opacity;
        private bool _isOpacityRevertable;
        private double _size;
        private bool _isSizeRevertable;
        private double _duration;
        private bool _isDurationRevertable;
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;
        private ICommand _revertAllCommand;
        private ICommand _revertColorCommand;
        private ICommand _revertOpacityCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertDurationCommand;
        private ICommand _revertShouldShowBeforeCommand;
        /// <summary>
        /// Starts true, unlike the revertable flags, which start false.
        /// </summary>
        private bool _shouldShowColorSwatch = true;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException before either
        /// child object below is created.
        /// </summary>
        public RightClickScopeViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IControlCommandCombiner controlCommandCombiner,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

            this.EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            this.TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            this.ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            this.ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            this.PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Created only after _propertiesPanel is assigned, since it receives the panel
            // together with this editor's EffectDef.
            this.BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, this.EffectDef);
            this.PropertiesExpander = new PropertiesExpander();
        }

        public EffectDef EffectDef => EffectCollections.RightClickScopeDef;

        public Color Color
        {
            get => _color;
            set
            {
                // The panel update runs only when SetProperty returns true.
                if (SetProperty(ref _color, value))
                {

                    // Each byte channel is scaled to 0..1 for the panel: R = 255 gives 1.0 and R =
                    // 51 gives 0.2. Alpha is not sent; opacity is a separate property.
                    var scaleValues = new Dictionary<PropertyType, double>
                    {
                        { PropertyType.RightClickScopeR, value.R / (double)255 },
                        { PropertyType.RightClickScopeG, value.G / (double)255 },
                        { PropertyType.RightClickScopeB, value.B / (double)255 }
                    };
                    // All three channels go to the panel in a single call, rather than as three
                    // separate property writes.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(scaleValues, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        public bool ShouldShowColorSwatch { get => _shouldShowColorSwatch; set => SetProperty(ref _shouldShowColorSwatch, value); }
        public bool IsColorRevertable { get => _isColorRevertable; set => SetProperty(ref _isColorRevertable, value); }

        public double Opacity
        {
            get => _opacity;
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // Opacity is held in percent and sent as a fraction: 75 becomes 0.75.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickScopeOpacity, _opacity / (double)(100), _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        public bool IsOpacityRevertable { get => _isOpacityRevertable; set => SetProperty(ref _isOpacityRevertable, value); }

        public double Size
        {
            get => _size;
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size is passed through unscaled, unlike opacity and colour.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickScopeSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        public bool IsSizeRevertable { get => _isSizeRevertable; set => SetProperty(ref _isSizeRevertable, value); }

        public double Duration
        {
            get => _duration;
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    // Duration is also passed through unscaled.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickScopeDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        public bool IsDurationRevertable { get => _isDurationRevertable; set => SetProperty(ref _isDurationRevertable, value); }

        public bool? ShouldShowBefore
        {
            get => _shouldShowBefore;
            set
            {
                // A null value is kept locally, but nothing is sent to the panel, so the panel
                // keeps whatever it had before.
                if (SetProperty(ref _shouldShowBefore, value)
                    && _shouldShowBefore is not null)
                {
                    // The flag is encoded as a double for the panel: true sends 25 and false sends
                    // 100.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickScopeShouldShowBefore, _shouldShowBefore.Value ? 25 : 100, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        public bool IsShouldShowBeforeRevertable { get => _isShouldShowBeforeRevertable; set => SetProperty(ref _isShouldShowBeforeRevertable, value); }

        /// <summary>
        /// The three channel property types used by the colour revert command, by RevertAll and by
        /// the colour revertable check; a new list is built on each call.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType>
            {
                PropertyType.RightClickScopeR,
                PropertyType.RightClickScopeG,
                PropertyType.RightClickScopeB
            };
        }

        /// <summary>
        /// Reverts the four single-value properties plus the three colour channels, seven property
        /// types in total, in one effect-level call that also passes "RightClickScope".
        /// </summary>
        private void RevertAll()
        {
            var revertProperties = new List<PropertyType>
            {
                PropertyType.RightClickScopeOpacity,
                PropertyType.RightClickScopeSize,
                PropertyType.RightClickScopeDuration,
                PropertyType.RightClickScopeShouldShowBefore,
            }.Concat(ColorProperties());

            _propertiesPanel.RevertEffect("RightClickScope",
                revertProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Each command is created on first read and then reused; its can-execute lambda always
        /// returns true, so the command never reports itself unavailable.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??= new RelayCommand(RevertAll, () => { return true; });

        /// <summary>
        /// Colour is reverted as one call over all three channels, matching how the Color setter
        /// writes them together.
        /// </summary>
        public ICommand RevertColorCommand => _revertColorCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; });

        public ICommand RevertOpacityCommand => _revertOpacityCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickScopeOpacity, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; });

        public ICommand RevertSizeCommand => _revertSizeCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickScopeSize, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; });

        public ICommand RevertDurationCommand => _revertDurationCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickScopeDuration, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; });

        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickScopeShouldShowBefore, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; });

        /// <summary>
        /// Recomputes all five revertable flags from the given list; with an empty list every flag
        /// becomes false.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Colour counts as revertable if any one channel is listed; a list holding only the G
            // channel still makes colour revertable.
            IsColorRevertable = ColorProperties().Intersect(revertableProperties).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.RightClickScopeOpacity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickScopeDuration);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.RightClickScopeSize);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickScopeShouldShowBefore);
        }
    }
}
