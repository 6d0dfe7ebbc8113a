/*
 * Backs the motion blur section of the properties panel. A bound Intensity value is scaled and
 * pushed to the panel as the motion blur intensity property, and a revert command asks the panel
 * to restore that one property. Revertability flows the other way: a caller passes a list of
 * revertable property types to UpdateRevertableProperties, which sets IsIntensityRevertable. The
 * constructor rejects null dependencies and builds its own bypass and expander helpers around the
 * same panel and effect definition.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.VisualEffects
{
    public class MotionBlurViewModel : ViewModelBase, IMotionBlurViewModel, IControlCommandCombinerProvider
    {
        readonly WPFCommonFiles.Interfaces.ITimelineSelectionState _timelineSelectionState;
        readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        readonly IGetPropertySetterProvider _getPropertySetterProvider;

        #region PrivateFields

        /// <summary>
        /// Held in UI units; the panel receives one hundredth of it.
        /// </summary>
        double _intensity;

        /// <summary>
        /// Stays false until UpdateRevertableProperties runs.
        /// </summary>
        bool _isIntensityRevertable = false;

        /// <summary>
        /// Created on the first read of RevertMotionBlurCommand and reused afterwards.
        /// </summary>
        private ICommand _revertMotionBlurCommand;

        #endregion

        #region PublicProperties
        public WPFCommonFiles.Interfaces.ITimelineSelectionState TimelineSelectionState
        {
            get { return _timelineSelectionState; }
        }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public IEffectModifier EffectModifier { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IControlCommandCombiner ControlCommandCombiner { get; }

        #endregion PublicProperties

        #region Constructor

        public MotionBlurViewModel(
            WPFCommonFiles.Interfaces.ITimelineSelectionState timelineSelectionState,
            WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetter,
            IControlCommandCombiner controlCommandCombiner,
            IEffectModifier effectModifier,
            IPresetableEffectViewModel presetableEffectViewmodel)
        {
            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewmodel ?? throw new ArgumentNullException(nameof(presetableEffectViewmodel));

            // Built here rather than injected, and it works against the same panel and the motion
            // blur definition.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);

            PropertiesExpander = new PropertiesExpander();
        }

        #endregion Constructor

        #region PublicMethods

        public EffectDef EffectDef => EffectCollections.MotionBlurDef;

        public double Intensity
        {
            get
            {
                return _intensity;
            }
            set
            {
                // The panel is called only when SetProperty reports a change, so reassigning the
                // current value sends nothing. For example, setting 0 before any other value does
                // nothing, because the field starts at 0.
                if (SetProperty(ref _intensity, value))
                {
                    // The value is divided by 100 before sending, so a UI value of 40 is stored as
                    // 0.4 through the visual-effect property setter.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(
                        PropertyType.MotionBlurEffectBlurIntensity,
                        value / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.VisualEffect));

                    // This is only a notification: the flag itself is not recomputed here and
                    // changes only through UpdateRevertableProperties.
                    OnPropertyChanged(nameof(IsIntensityRevertable));
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get { return _isIntensityRevertable; }
            set { SetProperty(ref _isIntensityRevertable, value); }
        }

        /// <summary>
        /// The can-execute predicate always returns true, so availability is not tied to
        /// IsIntensityRevertable.
        /// </summary>
        public ICommand RevertMotionBlurCommand => _revertMotionBlurCommand ??
            (_revertMotionBlurCommand = new RelayCommand(() => RevertIntensityCommand(), () => true));

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // This is a membership test only, so duplicates in the list change nothing, and a null
            // sequence makes Contains throw ArgumentNullException.
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.MotionBlurEffectBlurIntensity);
        }
        #endregion

        #region PrivateMethods

        private void RevertIntensityCommand()
        {
            // Reverts just the intensity property of the effect keyed "MotionBlur", using the
            // revert setter rather than the setter Intensity uses for edits.
            _propertiesPanel.RevertEffect("MotionBlur", new List<PropertyType>() { PropertyType.MotionBlurEffectBlurIntensity }, _getPropertySetterProvider.GetRevertPropertySetter());
        }
        #endregion

    }
}
