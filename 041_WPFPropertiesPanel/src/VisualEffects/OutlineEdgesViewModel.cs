/*
 * Backs the outline edges section, whose values go to the panel under the "Sketch" effect name and
 * the sketch property types. The Intensity and Desaturation setters push one hundredth of the UI
 * value to the panel. EaseIn and EaseOut push seconds unscaled and keep their derived revertable
 * flags notified. Panel state comes back through UpdateRevertableProperties, which sets the two
 * stored revertable flags, and UpdateEaseInOutProperties, which refreshes the ease fields without
 * echoing them to the panel. RevertOutlineEdges resets intensity and desaturation in one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using Prism.Commands;
using Prism.Mvvm;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Project;
using InteropDependencies.Effects;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.VisualEffects
{
    public class OutlineEdgesViewModel : BindableBase, IControlCommandCombinerProvider, IOutlineEdgesViewModel, ISupportEaseViewModel
    {
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IPropertiesPanel _propertiesPanel;

        #region PrivateFields

        private double _intensity;
        private double _desaturation;
        private bool _isIntensityRevertable = false;
        private bool _isDesaturationRevertable = false;
        /// <summary>
        /// Ease fields hold seconds as sent to and received from the panel, without the division by
        /// 100 used for intensity and desaturation.
        /// </summary>
        private double _easeIn;
        private double _easeOut;

        private ICommand _revertOutlineEdgesCommand;
        /// <summary>
        /// Holds both sketch property types and is passed whole to RevertEffect, so one revert
        /// resets intensity and desaturation together.
        /// </summary>
        private List<PropertyType> _outlineProperties = new List<PropertyType>()
        {
            PropertyType.SketchEffectIntensity,
            PropertyType.SketchEffectDesaturate
        };
        #endregion

        public OutlineEdgesViewModel(
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IPresetableEffectViewModel presetableEffectViewModel,
            IControlCommandCombiner controlCommandCombiner,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IPropertyReverter propertyReverter)
        {
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            PropertyReverter = propertyReverter ?? throw new ArgumentNullException(nameof(propertyReverter));

            // Built here rather than injected, sharing the same panel and the outline edges
            // definition.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);

            PropertiesExpander = new PropertiesExpander();
        }

        #region PublicProperties

        public EffectDef EffectDef => EffectCollections.OutlineEdgesDef;

        public IEffectModifier EffectModifier { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IPropertyReverter PropertyReverter { get; }

        public double Intensity
        {
            get
            {
                return _intensity;
            }
            set
            {
                // Prism's SetProperty stores the value and raises PropertyChanged only when it
                // differs, so the panel is called only on a real change.
                if (SetProperty(ref _intensity, value))
                {
                    // A UI value of 75 reaches the panel as 0.75.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.SketchEffectIntensity,
                        value / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.VisualEffect));
                }
            }
        }

        public double Desaturation
        {
            get
            {
                return _desaturation;
            }
            set
            {
                if (SetProperty(ref _desaturation, value))
                {
                    // Uses the same scaling as Intensity: 20 becomes 0.2 for the desaturation
                    // property.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.SketchEffectDesaturate,
                        value / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.VisualEffect));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get { return _isIntensityRevertable; }
            set { SetProperty(ref _isIntensityRevertable, value); }
        }

        public bool IsDesaturationRevertable
        {
            get { return _isDesaturationRevertable; }
            set { SetProperty(ref _isDesaturationRevertable, value); }
        }

        /// <summary>
        /// Derived from EaseIn with no backing field, so every path that changes _easeIn must raise
        /// this notification too. A value of 0.5 gives true and 0 gives false.
        /// </summary>
        public bool IsEaseInRevertable
        {
            get { return EaseIn != 0; }
        }

        public bool IsEaseOutRevertable
        {
            get { return EaseOut != 0; }
        }

        public double EaseIn
        {
            get
            {
                return _easeIn;
            }
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // Sends the stored seconds unscaled, unlike the intensity and desaturation
                    // values.
                    _propertiesPanel.ChangeEffectEaseIn("Sketch", _easeIn);
                    // Needed because IsEaseInRevertable has no setter that could raise its own
                    // notification.
                    RaisePropertyChanged(nameof(IsEaseInRevertable));
                }
            }
        }

        public double EaseOut
        {
            get
            {
                return _easeOut;
            }
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut("Sketch", _easeOut);
                    RaisePropertyChanged(nameof(IsEaseOutRevertable));
                }
            }
        }

        public IControlCommandCombiner ControlCommandCombiner { get; }

        /// <summary>
        /// A Prism DelegateCommand with no can-execute predicate, created on the first read and
        /// reused afterwards.
        /// </summary>
        public ICommand RevertOutlineEdgesCommand => _revertOutlineEdgesCommand ?? (_revertOutlineEdgesCommand = new DelegateCommand(RevertOutlineEdges));
        #endregion PublicProperties

        #region PublicMethods

        public void RevertOutlineEdges()
        {
            // Uses the revert setter instead of the visual-effect setter used for edits.
            _propertiesPanel.RevertEffect("Sketch", _outlineProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // Each flag is an independent membership test, so a list holding only the desaturation
            // type leaves intensity false. A null sequence makes Contains throw.
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.SketchEffectIntensity);
            IsDesaturationRevertable = revertableProperties.Contains(PropertyType.SketchEffectDesaturate);
        }

        /// <summary>
        /// The fields are set directly, so the ease times are not sent back to the panel.
        /// </summary>
        public void UpdateEaseInOutProperties(EffectEasingData easingData)
        {
            // The overload that takes an explicit name notifies EaseIn bindings even though the
            // property setter is bypassed. The revertable flag is re-raised only on an actual
            // change, so receiving 1.5 while 1.5 is held raises nothing.
            if (SetProperty(ref _easeIn, easingData.EaseInSeconds, nameof(EaseIn)))
                RaisePropertyChanged(nameof(IsEaseInRevertable));
            if (SetProperty(ref _easeOut, easingData.EaseOutSeconds, nameof(EaseOut)))
                RaisePropertyChanged(nameof(IsEaseOutRevertable));
        }

        #endregion PublicMethods
    }
}
