/*
 * Holds noise-removal settings for the properties panel: sensitivity, amount, and which kind of
 * noise profile is in use. Sensitivity and Amount store their value and send only real changes to
 * IPropertiesPanel, using the Effect-category setter. The training type is not sent to the panel
 * from here: UpdateNoiseTrainingType sets it from a name, and it only drives
 * IsNoiseTrainingTypeRevertable. Two commands regenerate the profile through the panel, one as
 * Analyzed and one as Calibrated, each inside one command-combining block.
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
    /// v13 method for setting calibration and training.
    /// </summary>
    public class NoiseRemovalViewModel : ViewModelBase, INoiseRemovalViewModel, WPFCommonFiles.Interfaces.IControlCommandCombinerProvider
    {
        #region Private fields

        /// <summary>
        /// The name passed to UpdateNoiseTrainingType is compared with this value, and only an
        /// exact, case-sensitive match counts as analyzed.
        /// </summary>
        private const string AnalyzedTraining = "analyzed";

        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private double _sensitivity;
        private bool _isSensitivityRevertable;
        private double _amount;
        private bool _isAmountRevertable;
        /// <summary>
        /// Starts as the enum's zero value and changes only through the NoiseTrainingType property.
        /// </summary>
        private InteropDependencies.Effects.NoiseTrainingType _noiseTrainingType;
        private System.Windows.Input.ICommand? _revertAllCommand;
        private System.Windows.Input.ICommand? _revertSensitivityCommand;
        private System.Windows.Input.ICommand? _revertAmountCommand;
        private System.Windows.Input.ICommand? _analyzedTrainingCommand;
        private System.Windows.Input.ICommand? _revertAnalyzedTrainingCommand;
        #endregion

        #region Properties

        public IEffectModifier EffectModifier { get; }

        public WPFCommonFiles.Interfaces.ITimelineSelectionState TimelineSelectionState { get; }

        public Theming.Colors.IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IControlCommandCombiner ControlCommandCombiner { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Every dependency must be non-null, or ArgumentNullException is thrown before the bypass
        /// view model and the expander are built.
        /// </summary>
        public NoiseRemovalViewModel(WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
                                     IGetPropertySetterProvider getPropertySetterProvider,
                                     IEffectModifier effectModifier,
                                     WPFCommonFiles.Interfaces.ITimelineSelectionState timelineSelectionState,
                                     Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory,
                                     IControlCommandCombiner controlCommandCombiner,
                                     IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            BypassableEffectViewModel = new WPFPropertiesPanel.Effects.BypassableEffectViewModel(_propertiesPanel, EffectDef);

            PropertiesExpander = new PropertiesExpander();
        }

        #endregion
        public EffectDef EffectDef
        {
            get { return EffectCollections.NoiseRemovalDef; }
        }

        public double Sensitivity
        {
            get
            {
                return _sensitivity;
            }
            set
            {
                // Forwarded unscaled, and only when the value differs from the stored one.
                if (SetProperty(ref _sensitivity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.NoiseReductionSensitivity, _sensitivity, _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.Effect));
                }
            }
        }

        public bool IsSensitivityRevertable
        {
            get
            {
                return _isSensitivityRevertable;
            }
            set
            {
                SetProperty(ref _isSensitivityRevertable, value);
            }
        }

        public double Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                // Follows the same rule as Sensitivity: an unchanged value sends nothing, and a
                // changed one is sent as is.
                if (SetProperty(ref _amount, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.NoiseReductionAmount, _amount, _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.Effect));
                }
            }
        }

        public bool IsAmountRevertable
        {
            get
            {
                return _isAmountRevertable;
            }
            set
            {
                SetProperty(ref _isAmountRevertable, value);
            }
        }

        public NoiseTrainingType NoiseTrainingType
        {
            get
            {
                return _noiseTrainingType;
            }
            set
            {
                // IsNoiseTrainingTypeRevertable has no setter, so its change is raised here by
                // name whenever the type changes.
                if (SetProperty(ref _noiseTrainingType, value))
                    OnPropertyChanged("IsNoiseTrainingTypeRevertable");
            }
        }

        public bool IsNoiseTrainingTypeRevertable
        {
            get
            {
                // Any type other than Calibrated counts as revertable. Reverting it means
                // generating a calibrated profile through RevertAnalyzedTrainingCommand.
                return NoiseTrainingType != NoiseTrainingType.Calibrated;
            }
        }

        private void RevertAll()
        {
            // Only sensitivity and amount are reverted here; the training profile has its own
            // command.
            List<InteropDependencies.PropertiesPanel.PropertyType> propertyTypes = new()
            {
                InteropDependencies.PropertiesPanel.PropertyType.NoiseReductionSensitivity,
                InteropDependencies.PropertiesPanel.PropertyType.NoiseReductionAmount
            };

            _propertiesPanel.RevertEffect("NoiseReduction",
                                          propertyTypes,
                                          _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public System.Windows.Input.ICommand RevertAllCommand
        {
            get
            {
                // The command is created on first read and then cached, and its can-execute always
                // returns true.
                return _revertAllCommand ?? (_revertAllCommand = new RelayCommand(() =>
                                                                           RevertAll(),
                                                                           () => true));
            }
        }

        public System.Windows.Input.ICommand RevertSensitivityCommand
        {
            get
            {
                return _revertSensitivityCommand ?? (_revertSensitivityCommand = new RelayCommand(() =>
                                                                                           {
                                                                                                _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.NoiseReductionSensitivity,
                                                                                                                         _getPropertySetterProvider.GetRevertPropertySetter());
                                                                                           },
                                                                                           () => true));
            }
        }

        public System.Windows.Input.ICommand RevertAmountCommand
        {
            get
            {
                return _revertAmountCommand ?? (_revertAmountCommand = new RelayCommand(() =>
                                                                               {
                                                                                    _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.NoiseReductionAmount,
                                                                                                              _getPropertySetterProvider.GetRevertPropertySetter());
                                                                               },
                                                                                () => true));
            }
        }

        /// <summary>
        /// Wraps the panel's profile generation between BeginCommandCombining and
        /// EndCommandCombining, so the changes the generation makes are grouped as one combined
        /// command. The training type field is not changed here; only the NoiseTrainingType setter,
        /// reached through UpdateNoiseTrainingType, sets it.
        /// </summary>
        private void GenerateProfile(NoiseTrainingType type)
        {
            ControlCommandCombiner.BeginCommandCombining();

            _propertiesPanel.GenerateNoiseRemovalProfile(type);

            ControlCommandCombiner.EndCommandCombining(false);
        }

        public System.Windows.Input.ICommand AnalyzedTrainingCommand
        {
            get
            {
                // Both profile commands ask the panel whether a profile can be generated, and
                // cannot execute while it answers false.
                return _analyzedTrainingCommand ?? (_analyzedTrainingCommand = new RelayCommand(() => GenerateProfile(NoiseTrainingType.Analyzed),
                                                                                                () => _propertiesPanel.CanGenerateNoiseRemovalProfile()));
            }
        }

        public System.Windows.Input.ICommand RevertAnalyzedTrainingCommand
        {
            get
            {
                // Reverting analyzed training calls no revert method on the panel; instead it
                // generates the profile again as Calibrated.
                return _revertAnalyzedTrainingCommand ?? (_revertAnalyzedTrainingCommand = new RelayCommand(() => GenerateProfile(NoiseTrainingType.Calibrated),
                                                                                                             () => _propertiesPanel.CanGenerateNoiseRemovalProfile()));
            }
        }

        /// <summary>
        /// string.Equals is ordinal and case-sensitive here, so any name other than exactly
        /// "analyzed", such as "Analyzed", maps to Calibrated. A null name throws
        /// NullReferenceException, because Equals is called on it.
        /// </summary>
        public void UpdateNoiseTrainingType(string noiseTrainingName)
        {
            NoiseTrainingType = noiseTrainingName.Equals(AnalyzedTraining) ? NoiseTrainingType.Analyzed : NoiseTrainingType.Calibrated;
        }
        
        /// <summary>
        /// Each flag is true only when its property type is in the list, and an empty list clears
        /// both. The training-type flag is not set here, because it is computed from
        /// NoiseTrainingType.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> revertableProperties)
        {
            IsAmountRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.NoiseReductionAmount);

            IsSensitivityRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.NoiseReductionSensitivity);
        }
    }
}
