/*
 * Holds the editable settings of the right-click ripple cursor effect and pushes each change into
 * the properties panel. Each of its four settings has a setter that forwards a changed value
 * through IPropertiesPanel with a setter from the provider for the Effect category. Revert
 * commands ask the panel to restore one property or the whole effect with the provider's revert
 * setter, and UpdateRevertableProperties sets the matching flags from the list of revertable
 * property types. The pattern matches the rings view model, without colour or opacity.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using Theming.Colors;
using WPFPropertiesPanel.Effects;
using System;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.CursorEffects
{
    /// <summary>
    /// Built on ViewModelBase and RelayCommand, where the rings view model uses Prism's
    /// BindableBase and DelegateCommand; the public surface has the same shape.
    /// </summary>
    public class RightClickRippleViewModel : ViewModelBase, IRightClickRippleViewModel, IControlCommandCombinerProvider
    {
        /// <summary>
        /// All value changes and revert requests go through _propertiesPanel, and a setter is
        /// fetched from _getPropertySetterProvider on every call rather than stored.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Each setting has a value field paired with a revertable flag; the flags are written only
        /// through UpdateRevertableProperties or their public setters.
        /// </summary>
        private double _size;
        private bool _isSizeRevertable;

        private double _intensity;
        private bool _isIntensityRevertable;

        private double _duration;
        private bool _isDurationRevertable;

        /// <summary>
        /// Nullable so the view can hold an undetermined state; null is stored but not sent to the
        /// panel.
        /// </summary>
        private bool? _shouldShowBefore;
        private bool _isShouldShowBeforeRevertable;

        #region Constructor

        public RightClickRippleViewModel(
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IControlCommandCombiner controlCommandCombiner,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            // A null dependency throws before anything else is built, so later setters and
            // commands can use these fields without checking them.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // EffectDef reads a static definition, so it is already usable inside the constructor.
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

        public EffectDef EffectDef => EffectCollections.RightClickRippleDef;

        public double Size
        {
            get { return _size; }
            set
            {
                // The value is sent only when SetProperty reports a change; Size goes to the panel
                // exactly as stored, with no scaling.
                if (SetProperty(ref _size, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleSize, _size, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsSizeRevertable
        {
            get { return _isSizeRevertable; }
            set { SetProperty(ref _isSizeRevertable, value); }
        }

        public double Intensity
        {
            get { return _intensity; }
            set
            {
                // Intensity is likewise passed through unchanged, so the panel receives the same
                // number the property holds.
                if (SetProperty(ref _intensity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleIntensity, _intensity, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get { return _isIntensityRevertable; }
            set { SetProperty(ref _isIntensityRevertable, value); }
        }

        public double Duration
        {
            get { return _duration; }
            set
            {
                if (SetProperty(ref _duration, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleDuration, _duration, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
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
                // Null is stored without sending anything, leaving the panel's value as it was;
                // true is sent as 25.0 and false as 100.0, the same mapping the rings view model
                // uses.
                if (SetProperty(ref _shouldShowBefore, value) && _shouldShowBefore.HasValue)
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickRippleShouldShowBefore, _shouldShowBefore.Value ? 25.0 : 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        public bool IsShouldShowBeforeRevertable
        {
            get { return _isShouldShowBeforeRevertable; }
            set { SetProperty(ref _isShouldShowBeforeRevertable, value); }
        }

        #endregion

        #region Revert Commands

        /// <summary>
        /// Each command is created on the first read of its property and reused afterwards.
        /// </summary>
        private ICommand _revertAllCommand;
        private ICommand _revertSizeCommand;
        private ICommand _revertIntensityCommand;
        private ICommand _revertDurationCommand;
        private ICommand _revertShouldShowBeforeCommand;

        private void RevertAll()
        {
            // Lists all four ripple property types; with no colour channels there is nothing to
            // concatenate, and RevertEffect restores them in one call by effect name with the
            // revert setter.
            var propertiesToRevert = new List<PropertyType> { PropertyType.RightClickRippleSize, PropertyType.RightClickRippleIntensity, PropertyType.RightClickRippleDuration, PropertyType.RightClickRippleShouldShowBefore };
            _propertiesPanel.RevertEffect("RightClickRipple", propertiesToRevert, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// The can-execute delegate always returns true, so the command never disables itself; the
        /// revertable flags are tracked separately.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ?? (_revertAllCommand = new RelayCommand(RevertAll, () => true));

        public ICommand RevertSizeCommand => _revertSizeCommand ?? (_revertSizeCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRippleSize, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertIntensityCommand => _revertIntensityCommand ?? (_revertIntensityCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRippleIntensity, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertDurationCommand => _revertDurationCommand ?? (_revertDurationCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRippleDuration, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        public ICommand RevertShouldShowBeforeCommand => _revertShouldShowBeforeCommand ?? (_revertShouldShowBeforeCommand = new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickRippleShouldShowBefore, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => true));

        #endregion

        /// <summary>
        /// Every flag is reassigned on each call, so a property absent from the list becomes
        /// non-revertable. The sequence is enumerated four times, and a null argument throws
        /// ArgumentNullException from Contains.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsSizeRevertable = revertableProperties.Contains(PropertyType.RightClickRippleSize);
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.RightClickRippleIntensity);
            IsDurationRevertable = revertableProperties.Contains(PropertyType.RightClickRippleDuration);
            IsShouldShowBeforeRevertable = revertableProperties.Contains(PropertyType.RightClickRippleShouldShowBefore);
        }

    }
}
