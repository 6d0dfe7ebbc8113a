/*
 * Binds a glow effect's intensity, radius, ease-in and ease-out values to the properties panel.
 * Each setter stores its value through SetProperty and, when that reports a change, forwards the
 * value to IPropertiesPanel. Intensity and radius use the Advanced-category setter from the
 * provider. Revert commands are built lazily and ask the panel to revert the whole effect, a
 * single property, or an easing value. Callers push revertable flags and easing values back in
 * through the two Update methods.
 */
namespace WPFPropertiesPanel.ViewModel.VisualEffects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Effects;
    using WPFCommonFiles.Effects;
    using WPFCommonFiles.Interfaces;
    using InteropDependencies.Effects;
    using InteropDependencies.Project;
    using InteropDependencies.PropertiesPanel;
    using Presets;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;
    using WPFCommonFiles.DataTypes;
    using EaseInOutEventArgs = WPFCommonFiles.EaseInOutEventArgs;
    using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

    public class GlowViewModel : ViewModelBase, IControlCommandCombinerProvider
    {
        private double _intensity;
        private double _radius;
        private bool _isIntensityRevertable;
        private bool _isRadiusRevertable;
        private double _glowEaseIn;
        private double _glowEaseOut;
        private ICommand _revertGlowCommand;
        private ICommand _revertRadiusCommand;
        private ICommand _revertIntensityCommand;
        private ICommand _revertGlowEaseInCommand;
        private ICommand _revertGlowEaseOutCommand;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Passed to RevertEffect, so a whole-glow revert covers intensity and radius only; the
        /// easing values have their own revert commands.
        /// </summary>
        private List<PropertyType> _glowProperties = new List<PropertyType>(2)
        {
            PropertyType.GLOW_INTENSITY,
            PropertyType.GLOW_RADIUS
        };

        /// <summary>
        /// Every dependency is required and a null throws ArgumentNullException. The bypass view
        /// model is bound to the panel and the glow definition returned by EffectDef.
        /// </summary>
        public GlowViewModel(IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState, IPresetableEffectViewModel presetableEffectViewModel,
            IControlCommandCombiner controlCommandCombiner, IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider)
        {
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));

            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        public EffectDef EffectDef => EffectCollections.GlowDef;

        public double Intensity
        {
            get => _intensity;
            set
            {
                // Only a reported change reaches the panel, so assigning the current value again
                // sends nothing.
                if (SetProperty(ref _intensity, value, nameof(Intensity)))
                {
                    // The view holds intensity as a percentage and the panel receives a fraction;
                    // for example 75 is sent as 0.75, while the getter still returns 75.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.GLOW_INTENSITY, value / 100.0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Advanced));
                }
            }
        }

        public double Radius
        {
            get => _radius;
            set
            {
                if (SetProperty(ref _radius, value, nameof(Radius)))
                {
                    // Radius is passed unscaled, unlike Intensity.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.GLOW_RADIUS, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Advanced));
                }
            }
        }

        /// <summary>
        /// Set from outside via UpdateGlowRevertableProperties rather than derived from the current
        /// value.
        /// </summary>
        public bool IsIntensityRevertable
        {
            get => _isIntensityRevertable;
            set => SetProperty(ref _isIntensityRevertable, value, nameof(IsIntensityRevertable));
        }

        public bool IsRadiusRevertable
        {
            get => _isRadiusRevertable;
            set => SetProperty(ref _isRadiusRevertable, value, nameof(IsRadiusRevertable));
        }

        /// <summary>
        /// Easing counts as revertable whenever it is non-zero. Because these are computed, the
        /// GlowEaseIn and GlowEaseOut setters must raise their notifications by hand.
        /// </summary>
        public bool IsGlowEaseInRevertable => GlowEaseIn != 0;
        public bool IsGlowEaseOutRevertable => GlowEaseOut != 0;

        public double GlowEaseIn
        {
            get => _glowEaseIn;
            set
            {
                // UpdateGlowEaseInOutProperties also assigns through here, so an incoming value
                // that differs is sent back to the panel as well.
                if (SetProperty(ref _glowEaseIn, value, nameof(GlowEaseIn)))
                {
                    _propertiesPanel.ChangeEffectEaseIn("Glow", _glowEaseIn);
                    // Without this, the ease-in revert control would not refresh when the value
                    // crosses zero.
                    OnPropertyChanged(nameof(IsGlowEaseInRevertable));
                }
            }
        }

        public double GlowEaseOut
        {
            get => _glowEaseOut;
            set
            {
                if (SetProperty(ref _glowEaseOut, value, nameof(GlowEaseOut)))
                {
                    _propertiesPanel.ChangeEffectEaseOut("Glow", _glowEaseOut);
                    OnPropertyChanged(nameof(IsGlowEaseOutRevertable));
                }
            }
        }

        public IControlCommandCombiner ControlCommandCombiner { get; }

        /// <summary>
        /// Created on first access and cached, so bindings always see the same command instance.
        /// </summary>
        public ICommand RevertGlowCommand => _revertGlowCommand ?? (_revertGlowCommand = new RelayCommand(RevertGlow));

        private void RevertGlow()
        {
            _propertiesPanel.RevertEffect("Glow", _glowProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Each lambda fixes the property type, so one helper serves both single-property reverts.
        /// </summary>
        public ICommand RevertRadiusCommand => _revertRadiusCommand ?? (_revertRadiusCommand = new RelayCommand(() => RevertGlowProperty(PropertyType.GLOW_RADIUS)));
        public ICommand RevertIntensityCommand => _revertIntensityCommand ?? (_revertIntensityCommand = new RelayCommand(() => RevertGlowProperty(PropertyType.GLOW_INTENSITY)));

        public ICommand RevertGlowEaseInCommand => _revertGlowEaseInCommand ?? (_revertGlowEaseInCommand = new RelayCommand(RevertGlowEaseIn));
        public ICommand RevertGlowEaseOutCommand => _revertGlowEaseOutCommand ?? (_revertGlowEaseOutCommand = new RelayCommand(RevertGlowEaseOut));

        private void RevertGlowProperty(PropertyType propertyType)
        {
            // Reverts use the provider's revert setter rather than the Advanced-category setter
            // used for edits.
            _propertiesPanel.RevertPropertyValue(propertyType, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// The sequence may be enumerated twice. A type it lacks turns that flag off, so an empty
        /// sequence clears both flags.
        /// </summary>
        public void UpdateGlowRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.GLOW_INTENSITY);
            IsRadiusRevertable = revertableProperties.Contains(PropertyType.GLOW_RADIUS);
        }

        private void RevertGlowEaseIn()
        {
            // Only the panel is asked to revert; the local GlowEaseIn value changes only when
            // UpdateGlowEaseInOutProperties is called.
            _propertiesPanel.RevertEffectEaseIn("Glow");
        }

        private void RevertGlowEaseOut()
        {
            _propertiesPanel.RevertEffectEaseOut("Glow");
        }

        /// <summary>
        /// Assigning through the properties rather than the fields raises change notifications and
        /// updates the computed revertable flags.
        /// </summary>
        public void UpdateGlowEaseInOutProperties(EaseInOutEventArgs args)
        {
            GlowEaseIn = args.GlowEaseIn;
            GlowEaseOut = args.GlowEaseOut;
        }
    }
}
