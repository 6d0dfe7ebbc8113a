/*
 * Holds the editable settings of the right-click rings cursor effect and forwards each edit to the
 * properties panel. Each value setter stores the new value and, only when it differs from the
 * stored one, writes it through IPropertiesPanel with a setter fetched from the provider for the
 * Effect category, converting units where the panel expects them. Revert commands go the other
 * way: they ask the panel to restore one property, the three colour channels together, or the
 * whole effect, each time using the provider's revert setter. UpdateRevertableProperties takes the
 * property types that can currently be reverted and sets the matching flags, which raise change
 * notification for binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows;
using System.Windows.Media;
using Theming.Colors;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.CursorEffects
{
    /// <summary>
    /// Exposes ControlCommandCombiner to satisfy IControlCommandCombinerProvider; every
    /// collaborator arrives through the constructor and none is replaced afterwards.
    /// </summary>
    public class RightClickRingsViewModel : BindableBase, IRightClickRingsViewModel, IControlCommandCombinerProvider
    {
        /// <summary>
        /// Every value change and every revert request goes through _propertiesPanel, and
        /// _getPropertySetterProvider is asked for a new setter on each call instead of one being
        /// cached here.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Backing fields come in pairs, the current value and whether it can be reverted; the
        /// flags change only through UpdateRevertableProperties or their public setters, never as a
        /// side effect of a value edit.
        /// </summary>
        private Color _color;
        private bool _isColorRevertable;

        private double _opacity;
        private bool _isOpacityRevertable;

        private double _size;
        private bool _isSizeRevertable;

        private double _width;
        private bool _isWidthRevertable;

        private double _duration;
        private bool _isDurationRevertable;

        /// <summary>
        /// Nullable so the view can hold an undetermined state; null is stored but never sent to
        /// the panel.
        /// </summary>
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        #region Constructor

        public RightClickRingsViewModel(
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IControlCommandCombiner controlCommandCombiner,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // A null dependency throws here, before any state is built, so the setters and
            // commands below can call through these fields without further checks.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // EffectDef only reads a static definition, so it can be used here before the
            // constructor finishes.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        #endregion

        #region Properties

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IControlCommandCombiner ControlCommandCombiner { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public EffectDef EffectDef => EffectCollections.RightClickRingsDef;

        public Color Color
        {
            get { return _color; }
            set
            {
                // Prism's SetProperty returns false when the new colour equals the stored one, so
                // an unchanged value raises no notification and is not resent to the panel.
                if (SetProperty(ref _color, value))
                {
                    // Each 0-255 byte channel becomes a 0.0-1.0 double: R=255 gives 1.0 and R=51
                    // gives 0.2. Alpha is not sent, because opacity is a separate property.
                    var setProperties = new Dictionary<PropertyType, double>
                    {
                        [PropertyType.RightClickRings1Red] = value.R / 255.0,
                        [PropertyType.RightClickRings1Green] = value.G / 255.0,
                        [PropertyType.RightClickRings1Blue] = value.B / 255.0
                    };
                    // All three channels go in one call, so the panel receives them as one change
                    // rather than three.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(setProperties, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        /// <summary>
        /// Starts true; nothing in this class writes it, so only outside code can hide the swatch.
        /// </summary>
        private bool _shouldShowColorSwatch = true;

        public bool ShouldShowColorSwatch
        {
            get { return _shouldShowColorSwatch; }
            set { SetProperty(ref _shouldShowColorSwatch, value); }
        }

        public bool IsColorRevertable
        {
            get { return _isColorRevertable; }
            set { SetProperty(ref _isColorRevertable, value); }
        }

        public double Opacity
        {
            get { return _opacity; }
            set
            {
                if (SetProperty(ref _opacity, value))
                {
                    // The stored value is divided by 100 before sending: an Opacity of 75 is sent
                    // as 0.75 while this property still reads 75.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRingsOpacity,
                        _opacity / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsOpacityRevertable
        {
            get { return _isOpacityRevertable; }
            set { SetProperty(ref _isOpacityRevertable, value); }
        }

        public double Size
        {
            get { return _size; }
            set
            {
                if (SetProperty(ref _size, value))
                {
                    // Size, Width and Duration are sent exactly as stored, with none of the
                    // scaling that Opacity and Color apply.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRingsSize,
                        _size,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsSizeRevertable
        {
            get { return _isSizeRevertable; }
            set { SetProperty(ref _isSizeRevertable, value); }
        }

        public double Width
        {
            get { return _width; }
            set
            {
                if (SetProperty(ref _width, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRingsWidth,
                        _width,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsWidthRevertable
        {
            get { return _isWidthRevertable; }
            set { SetProperty(ref _isWidthRevertable, value); }
        }

        public double Duration
        {
            get { return _duration; }
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRingsDuration,
                        _duration,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsDurationRevertable
        {
            get { return _isDurationRevertable; }
            set { SetProperty(ref _isDurationRevertable, value); }
        }

        public bool? ShouldShowBefore
        {
            get { return _shouldShowBefore; }
            set
            {
                // A null value is stored and notified but sends nothing, so the panel keeps its
                // previous value; true is sent as 25.0 and false as 100.0.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.RightClickRingsShouldShowBefore,
                        _shouldShowBefore.Value ? 25.0 : 100.0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsShouldShowBeforeRevertable
        {
            get { return _isShouldShowBeforeRevertable; }
            set { SetProperty(ref _isShouldShowBeforeRevertable, value); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds a new list of the three channels that Color writes on each call; RevertAll,
        /// RevertColorCommand and UpdateRevertableProperties all use it, so the channel set lives
        /// in one place.
        /// </summary>
        private IEnumerable<PropertyType> ColorProperties()
        {
            return new List<PropertyType>
            {
                PropertyType.RightClickRings1Red,
                PropertyType.RightClickRings1Green,
                PropertyType.RightClickRings1Blue
            };
        }

        #endregion

        #region Revert Commands

        /// <summary>
        /// Each command field stays null until its property is first read, then holds that one
        /// instance for the life of the view model.
        /// </summary>
        private ICommand _revertAllCommand;
        private ICommand _revertColorCommand;
        private ICommand _revertOpacityCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertWidthCommand;
        private ICommand _revertDurationCommand;
        private ICommand _revertShouldShowBeforeCommand;

        private void RevertAll()
        {
            // Five scalar properties plus the three colour channels give eight types; Concat is
            // lazy, so the combined sequence is produced only when RevertEffect enumerates it.
            var propertiesToRevert = new List<PropertyType>
            {
                PropertyType.RightClickRingsOpacity,
                PropertyType.RightClickRingsSize,
                PropertyType.RightClickRingsWidth,
                PropertyType.RightClickRingsDuration,
                PropertyType.RightClickRingsShouldShowBefore
            }
            .Concat(ColorProperties());

            // The whole effect is reverted by name in one panel call, using the revert setter
            // rather than the Effect-category setter that value edits use.
            _propertiesPanel.RevertEffect("RightClickRings", propertiesToRevert, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// The ?? assignment creates the command on first access; its can-execute delegate always
        /// returns true, so the command never disables itself and the revertable flags are kept
        /// separately.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new DelegateCommand(RevertAll, () => true));

        public ICommand RevertColorCommand => _revertColorCommand ?? (_revertColorCommand = new DelegateCommand(() =>
        {
            // The three channels are reverted in one call, matching how Color writes them
            // together.
            _propertiesPanel.RevertPropertyValues(ColorProperties(), _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertOpacityCommand => _revertOpacityCommand ?? (_revertOpacityCommand = new DelegateCommand(() =>
        {
            // Each single-property revert below follows the same pattern, differing only in the
            // property type it passes.
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRingsOpacity, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertSizeCommand => _revertSizeCommand ?? (_revertSizeCommand = new DelegateCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRingsSize, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertWidthCommand => _revertWidthCommand ?? (_revertWidthCommand = new DelegateCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRingsWidth, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertDurationCommand => _revertDurationCommand ?? (_revertDurationCommand = new DelegateCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRingsDuration, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ?? (_revertShouldShowBeforeCommand = new DelegateCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRingsShouldShowBefore, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        #endregion

        /// <summary>
        /// Colour counts as revertable when any one of its three channels is listed: a list holding
        /// only RightClickRings1Green sets IsColorRevertable to true. Every flag is reassigned on
        /// each call, so a property missing from the list turns false. The sequence is enumerated
        /// once per flag, six times in all, and a null argument throws ArgumentNullException from
        /// LINQ.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsColorRevertable = ColorProperties().Intersect(revertableProperties).Any();
            IsOpacityRevertable = revertableProperties.Contains(PropertyType.RightClickRingsOpacity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickRingsDuration);
            IsWidthRevertable = revertableProperties.Contains(PropertyType.RightClickRingsWidth);
            IsSizeRevertable = revertableProperties.Contains(PropertyType.RightClickRingsSize);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickRingsShouldShowBefore);
        }
    }
}
