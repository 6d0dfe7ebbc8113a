/*
 * Holds the settings of an emphasize effect for the properties panel: an amount, a ramp-in time, a
 * ramp-out time and a ramp position. Each setter stores its value and, when the value changed,
 * sends it to IPropertiesPanel with the Effect-category setter and raises the notification for
 * that property's revertable flag. Reverts go the other way: there is one command per property,
 * plus one for all four, and each asks the panel to restore values using the revert setter. The
 * panel's list of revertable properties reaches the four flags only through
 * UpdateRevertableProperties.
 */
using InteropDependencies.Effects;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Effects;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;

namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    /// <summary>
    /// Unlike the compression view model, this class has no preset logic and never opens a
    /// command-combining block itself; the combiner is only exposed for the provider interface.
    /// </summary>
    public class AudioEmphasizeViewModel : ViewModelBase, IAudioEmphasizeViewModel, WPFCommonFiles.Interfaces.IControlCommandCombinerProvider
    {
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        /// <summary>
        /// Each command field starts null and is filled the first time its property is read.
        /// </summary>
        private System.Windows.Input.ICommand? _revertEmphasizeCommand;
        private System.Windows.Input.ICommand? _revertEmphasizeAmountCommand;
        /// <summary>
        /// Stored as the bound value. The panel receives this value divided by 100.
        /// </summary>
        private double _emphasizeAmount;
        private System.Windows.Input.ICommand? _revertEmphasizeRampInCommand;
        private double _rampInTime;
        private System.Windows.Input.ICommand? _revertEmphasizeRampOutCommand;
        private double _rampOutTime;
        private System.Windows.Input.ICommand? _revertEmphasizeRampPositionCommand;
        /// <summary>
        /// Sent to the panel as an int. Nothing in this class maps it to an entry of RampPositions.
        /// </summary>
        private int _currentRampValue;
        private bool _isEmphasizeAmountRevertable;
        private bool _isEmphasizeRampInRevertable;
        private bool _isEmphasizeRampOutRevertable;
        private bool _isEmphasizeRampPositionRevertable;

        public WPFCommonFiles.Interfaces.ITimelineSelectionState TimelineSelectionState { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        
        public IPropertiesExpander PropertiesExpander { get; }

        public IEffectModifier EffectModifier { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public IControlCommandCombiner ControlCommandCombiner { get; }

        /// <summary>
        /// Every dependency must be non-null, or ArgumentNullException is thrown. The bypass view
        /// model and the expander are then built from the stored panel and EffectDef.
        /// </summary>
        public AudioEmphasizeViewModel(WPFCommonFiles.Interfaces.ITimelineSelectionState timelineSelectionState,
                                       WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
                                       IGetPropertySetterProvider getPropertySetter,
                                       IEffectModifier effectModifier,
                                       IPresetableEffectViewModel presetableEffectViewModel,
                                       IControlCommandCombiner controlCommandCombiner)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));

            BypassableEffectViewModel = new WPFPropertiesPanel.Effects.BypassableEffectViewModel(_propertiesPanel, EffectDef);

            PropertiesExpander = new PropertiesExpander();

            // A fixed list, in the order Outside, Span, Inside.
            RampPositions = new List<RampPositionItem>() { new RampPositionItem(RampPosition.Outside),
                                                           new RampPositionItem(RampPosition.Span),
                                                           new RampPositionItem(RampPosition.Inside) };
        }

        public EffectDef EffectDef
        {
            get { return EffectCollections.AudioEmphasizeDef; }
        }

        /// <summary>
        /// Here RelayCommand is built with only an action, while the compression and noise view
        /// models pass an always-true can-execute.
        /// </summary>
        public System.Windows.Input.ICommand RevertEmphasizeCommand
        {
            get
            {
                return _revertEmphasizeCommand ?? (_revertEmphasizeCommand = new RelayCommand(() => RevertEmphasize()));
            }
        }

        private void RevertEmphasize()
        {
            // All four emphasize values are reverted in one panel call, under the effect name
            // string given below.
            List<InteropDependencies.PropertiesPanel.PropertyType> propertyTypes = new()
            {
                InteropDependencies.PropertiesPanel.PropertyType.EmphasizeAmount,
                InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampIn,
                InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampOut,
                InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampPosition
            };

            _propertiesPanel.RevertEffect("Emphasize",
                                          propertyTypes,
                                          _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public System.Windows.Input.ICommand RevertEmphasizeAmountCommand
        {
            get
            {
                // Reverts only the amount on the panel and does not write _emphasizeAmount here.
                return _revertEmphasizeAmountCommand ?? (_revertEmphasizeAmountCommand = new RelayCommand(() =>
                                                                                                   {
                                                                                                       _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeAmount,
                                                                                                                                 _getPropertySetterProvider.GetRevertPropertySetter());
                                                                                                   }));
            }
        }

        public double EmphasizeAmount
        {
            get
            {
                return _emphasizeAmount;
            }
            set
            {
                // Only a real change is forwarded; writing the current value again does nothing.
                if (SetProperty(ref _emphasizeAmount, value))
                {
                    _emphasizeAmount = value;
                    // The panel takes the amount as a fraction: a bound value of 50 is sent as
                    // 0.5, and 100 is sent as 1.0. The field keeps the undivided value.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeAmount,
                                                                     value / 100.0,
                                                                     _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.Effect));
                    // Raised by name so that bindings re-read the flag. The flag's value does not
                    // change here; it still depends on UpdateRevertableProperties.
                    OnPropertyChanged("IsEmphasizeAmountRevertable");
                }
            }
        }

        public System.Windows.Input.ICommand RevertEmphasizeRampInCommand
        {
            get
            {
                return _revertEmphasizeRampInCommand ?? (_revertEmphasizeRampInCommand = new RelayCommand(()=>
                                                                                                    {
                                                                                                        _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampIn,
                                                                                                                                  _getPropertySetterProvider.GetRevertPropertySetter());
                                                                                                    }));
            }
        }

        public double RampInTime
        {
            get
            {
                return _rampInTime;
            }
            set
            {
                if (SetProperty(ref _rampInTime, value))
                {
                    // Ramp times use the time-specific panel call and are passed unscaled, unlike
                    // the amount.
                    _propertiesPanel.ChangeEffectTimePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampIn, value, _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.Effect));
                    OnPropertyChanged("IsEmphasizeRampInRevertable");
                }
            }
        }

        public System.Windows.Input.ICommand RevertEmphasizeRampOutCommand
        {
            get
            {
                return _revertEmphasizeRampOutCommand ?? (_revertEmphasizeRampOutCommand = new RelayCommand(() =>
                                                                                                   {
                                                                                                       _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampOut,
                                                                                                                                  _getPropertySetterProvider.GetRevertPropertySetter());
                                                                                                   }));
            }
        }

        public double RampOutTime
        {
            get
            {
                return _rampOutTime;
            }
            set
            {
                // Follows the same path as RampInTime, but for the ramp-out property: only a
                // change is forwarded, and it is forwarded unscaled.
                if (SetProperty(ref _rampOutTime, value))
                {
                    _propertiesPanel.ChangeEffectTimePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampOut, value, _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.Effect));
                    OnPropertyChanged("IsEmphasizeRampOutRevertable");
                }
            }
        }

        public System.Windows.Input.ICommand RevertEmphasizeRampPositionCommand
        {
            get
            {
                // Reverts only the ramp position and leaves _currentRampValue untouched in this
                // class.
                return _revertEmphasizeRampPositionCommand ?? (_revertEmphasizeRampPositionCommand = new RelayCommand(() => 
                                                                                                                    {
                                                                                                                        _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampPosition,
                                                                                                                                                  _getPropertySetterProvider.GetRevertPropertySetter());
                                                                                                                    }));
            }
        }

        public IEnumerable<RampPositionItem> RampPositions { get; }

        public int CurrentRampValue
        {
            get
            {
                return _currentRampValue;
            }
            set
            {
                if (SetProperty(ref _currentRampValue, value))
                {
                    // Sent through the integer panel call, with no scaling.
                    _propertiesPanel.ChangeEffectIntPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampPosition,
                                                                     value,
                                                                     _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.Effect));
                    OnPropertyChanged("IsEmphasizeRampPositionRevertable");
                }
            }
        }

        /// <summary>
        /// UpdateRevertableProperties sets this flag; the value setters only raise its
        /// notification.
        /// </summary>
        public bool IsEmphasizeAmountRevertable
        {
            get
            {
                return _isEmphasizeAmountRevertable;
            }
            set
            {
                SetProperty(ref _isEmphasizeAmountRevertable, value);
            }
        }

        public bool IsEmphasizeRampInRevertable
        {
            get
            {
                return _isEmphasizeRampInRevertable;
            }
            set
            {
                SetProperty(ref _isEmphasizeRampInRevertable, value);
            }
        }

        public bool IsEmphasizeRampOutRevertable
        {
            get
            {
                return _isEmphasizeRampOutRevertable;
            }
            set
            {
                SetProperty(ref _isEmphasizeRampOutRevertable, value);
            }
        }

        public bool IsEmphasizeRampPositionRevertable
        {
            get
            {
                return _isEmphasizeRampPositionRevertable;
            }
            set
            {
                SetProperty(ref _isEmphasizeRampPositionRevertable, value);
            }
        }

        /// <summary>
        /// Each flag becomes true only when its property type appears in the list, and an empty
        /// list sets all four to false. Setting a flag to its current value raises nothing.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> revertableProperties)
        {
            IsEmphasizeAmountRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeAmount);

            IsEmphasizeRampInRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampIn);

            IsEmphasizeRampOutRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampOut);

            IsEmphasizeRampPositionRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.EmphasizeRampPosition);
        }
    }
}
