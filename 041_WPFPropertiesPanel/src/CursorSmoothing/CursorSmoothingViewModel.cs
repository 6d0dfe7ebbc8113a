/*
 * Connects the cursor smoothing effect's four settings (duration, delay, easing and lingering) to
 * the properties panel. Each setter stores its value through SetProperty. Only when that value
 * changed does it forward the value to IPropertiesPanel, with a property setter for the
 * recorded-media category. UpdateCursorSmoothingRevertableProperties receives the list of
 * revertable properties and turns it into the four Is...Revertable flags. The revert commands send
 * revert requests to the panel and leave the local fields alone. Easing and lingering are
 * tri-state: null stands for an indeterminate value and is stored but never forwarded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.CursorSmoothing
{
    public class CursorSmoothingViewModel : ViewModelBase, ICursorSmoothingViewModel
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private ICommand _revertCursorSmoothingCommand;
        private double _duration;
        private bool _isDurationRevertable;
        private ICommand _revertDurationCommand;
        private double _delay;
        private bool _isDelayRevertable;
        private ICommand _revertDelayCommand;
        private bool? _easing;
        private bool _isEasingIndeterminate;
        private bool _isEasingRevertable;
        private ICommand _revertEasingCommand;
        private bool? _lingering;
        private bool _isLingeringIndeterminate;
        private bool _isLingeringRevertable;
        private ICommand _revertLingeringCommand;

        public ITimelineSelectionState TimelineSelectionState { get; }
        public IEffectModifier EffectModifier { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; private set; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Leaves every injected dependency, BypassableEffectViewModel and PropertiesExpander null.
        /// The setters and commands below dereference _propertiesPanel, so an instance built this
        /// way can hold values but cannot push them.
        /// </summary>
        internal CursorSmoothingViewModel()
        {
        }

        public CursorSmoothingViewModel(ITimelineSelectionState timelineSelectionState, IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider, IEffectModifier effectModifier, IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Each dependency is checked before use, so a null argument fails here with
            // ArgumentNullException instead of later inside a setter or command.
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Built after _propertiesPanel is assigned because it needs it. EffectDef reads a
            // shared static definition, so it is already usable inside the constructor.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();
        }

        /// <summary>
        /// Every instance returns the same shared definition from EffectCollections.
        /// </summary>
        public InteropDependencies.Effects.EffectDef EffectDef
        {
            get
            {
                return EffectCollections.CursorSmoothingDef;
            }
        }

        /// <summary>
        /// Reverts all four settings in one RevertEffect call under the "CursorSmoothing" key,
        /// using the revert setter rather than the recorded-media setter. This list covers the same
        /// four property types that UpdateCursorSmoothingRevertableProperties tests, so a new
        /// setting needs adding in both places.
        /// </summary>
        private void RevertCursorSmoothing()
        {
            var revertablePropertyTypes = new List<PropertyType>
            {
                PropertyType.CursorSmoothingDuration,
                PropertyType.CursorSmoothingDelay,
                PropertyType.CursorSmoothingEasing,
                PropertyType.CursorSmoothingLingeringTime
            };

            _propertiesPanel.RevertEffect("CursorSmoothing", revertablePropertyTypes, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public ICommand RevertCursorSmoothingCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance; it can always execute.
                return _revertCursorSmoothingCommand
                    ?? (_revertCursorSmoothingCommand = new RelayCommand(() => RevertCursorSmoothing(), () => true));
            }
        }

        public double Duration
        {
            get
            {
                return _duration;
            }

            set
            {
                // SetProperty returns true only for a new value, so assigning the current duration
                // again sends nothing. Duration and delay go through
                // ChangeEffectTimePropertyValue, while easing and lingering use the double-valued
                // call.
                if (SetProperty(ref _duration, value))
                {
                    _propertiesPanel.ChangeEffectTimePropertyValue(PropertyType.CursorSmoothingDuration, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RecordedMedia));
                }
            }
        }

        /// <summary>
        /// Holds the result of the latest UpdateCursorSmoothingRevertableProperties call for
        /// duration.
        /// </summary>
        public bool IsDurationRevertable
        {
            get
            {
                return _isDurationRevertable;
            }
            set
            {
                SetProperty(ref _isDurationRevertable, value);
            }
        }

        public ICommand RevertDurationCommand
        {
            get
            {
                // Asks the panel to revert duration only. _duration is not changed here; the shown
                // value updates only when a new value is assigned to Duration.
                return _revertDurationCommand ?? (_revertDurationCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(
                    PropertyType.CursorSmoothingDuration, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
            }
        }

        public double Delay
        {
            get
            {
                return _delay;
            }

            set
            {
                // Same rule as Duration: only a changed delay is forwarded, as a time value in the
                // recorded-media category.
                if (SetProperty(ref _delay, value))
                {
                    _propertiesPanel.ChangeEffectTimePropertyValue(PropertyType.CursorSmoothingDelay, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RecordedMedia));
                }
            }
        }

        public bool IsDelayRevertable
        {
            get
            {
                return _isDelayRevertable;
            }
            set
            {
                SetProperty(ref _isDelayRevertable, value);
            }
        }

        public ICommand RevertDelayCommand
        {
            get
            {
                return _revertDelayCommand ?? (_revertDelayCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(
                    PropertyType.CursorSmoothingDelay, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
            }
        }

        public bool? Easing
        {
            get
            {
                return _easing;
            }
            set
            {
                // Turns the checkbox state into a number: true sends 3 and false sends 0. For
                // example, unchecking a checked box sends 0, while assigning null updates the
                // binding but sends nothing.
                if (SetProperty(ref _easing, value) && _easing.HasValue)
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSmoothingEasing, _easing.Value ? 3 : 0, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RecordedMedia));
            }
        }

        public bool IsEasingIndeterminate
        {
            get
            {
                return _isEasingIndeterminate;
            }
            set
            {
                // SetProperty notifies first. When the value is true, Easing is then set to null
                // so the checkbox shows the mixed state. Setting false leaves Easing null until a
                // real value arrives.
                SetProperty(ref _isEasingIndeterminate, value);
                if (_isEasingIndeterminate)
                    Easing = null;
            }
        }

        public bool IsEasingRevertable
        {
            get
            {
                return _isEasingRevertable;
            }
            set
            {
                SetProperty(ref _isEasingRevertable, value);
            }
        }

        public ICommand RevertEasingCommand
        {
            get
            {
                return _revertEasingCommand ?? (_revertEasingCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(
                    PropertyType.CursorSmoothingEasing, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
            }
        }

        public bool? Lingering
        {
            get
            {
                return _lingering;
            }
            set
            {
                // true sends 1 and false sends 0 as the lingering time; null is stored but not
                // forwarded, as with Easing.
                if (SetProperty(ref _lingering, value) && _lingering.HasValue)
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.CursorSmoothingLingeringTime, _lingering.Value ? 1 : 0,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.RecordedMedia));
            }
        }

        public bool IsLingeringIndeterminate
        {
            get
            {
                return _isLingeringIndeterminate;
            }
            set
            {
                SetProperty(ref _isLingeringIndeterminate, value);
                // When true, Lingering is cleared to null after the notification; because of the
                // HasValue check, that null reaches the view only.
                if (_isLingeringIndeterminate)
                    Lingering = null;
            }
        }

        public bool IsLingeringRevertable
        {
            get
            {
                return _isLingeringRevertable;
            }
            set
            {
                SetProperty(ref _isLingeringRevertable, value);
            }
        }

        public ICommand RevertLingeringCommand
        {
            get
            {
                // Reverts only the lingering time through the panel's revert setter.
                return _revertLingeringCommand ?? (_revertLingeringCommand = new RelayCommand(() => _propertiesPanel.RevertPropertyValue(
                    PropertyType.CursorSmoothingLingeringTime, _getPropertySetterProvider.GetRevertPropertySetter()), () => true));
            }
        }

        /// <summary>
        /// Each flag is a membership test, so the sequence is enumerated four times. A null
        /// argument makes Contains throw ArgumentNullException. For example, passing only
        /// CursorSmoothingDelay sets IsDelayRevertable to true and the other three to false, and an
        /// empty list clears all four.
        /// </summary>
        public void UpdateCursorSmoothingRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsDurationRevertable = revertableProperties.Contains(PropertyType.CursorSmoothingDuration);
            IsDelayRevertable = revertableProperties.Contains(PropertyType.CursorSmoothingDelay);
            IsEasingRevertable = revertableProperties.Contains(PropertyType.CursorSmoothingEasing);
            IsLingeringRevertable = revertableProperties.Contains(PropertyType.CursorSmoothingLingeringTime);
        }
    }
}
