/*
 * Holds the settings of a compression effect for the properties panel and sends each change to the
 * panel. Ratio, Threshold and Gain are integer fields. When a setter changes its field, the new
 * value goes to IPropertiesPanel as a double effect property, together with the setter obtained
 * for the Effect category. VariationPreset ties the three together: choosing Low, Medium or High
 * writes that level's triple inside one command-combining block, while UpdateVariationPreset works
 * the other way and names the preset that the current triple matches. Both paths share the
 * _isModifying flag, so neither one starts the other again.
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
    /// The combiner is exposed to satisfy IControlCommandCombinerProvider, and UpdateBasedOnPreset
    /// also uses it to group its writes.
    /// </summary>
    public class AudioCompressionViewModel : ViewModelBase, IAudioCompressionViewModel, WPFCommonFiles.Interfaces.IControlCommandCombinerProvider
    {
        #region private fields

        /// <summary>
        /// Each preset is a Ratio, Threshold and Gain taken from the same level, so Medium is 10,
        /// -20 and 9. IsLow, IsMedium and IsHigh compare against these same constants, so editing
        /// one of them changes both what a preset writes and what the class recognises as that
        /// preset.
        /// </summary>
        private const int RatioLow = 5;
        private const int RatioMedium = 10;
        private const int RatioHigh = 20;
        private const int ThresholdLow = -15;
        private const int ThresholdMedium = -20;
        private const int ThresholdHigh = -30;
        private const int GainLow = 3;
        private const int GainMedium = 9;
        private const int GainHigh = 19;

        /// <summary>
        /// Every value change and every revert in this class goes through this panel.
        /// </summary>
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the setter passed with each panel call: GetPropertySetter(Effect) for edits and
        /// GetRevertPropertySetter for reverts.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private int _ratio;
        private bool _isRatioRevertable;
        private int _threshold;
        private bool _isThresholdRevertable;
        private int _gain;
        private bool _isGainRevertable;
        private VariationPresets _variationPreset;
        private System.Windows.Input.ICommand? _revertAllCommand;
        private System.Windows.Input.ICommand? _revertRatioCommand;
        private System.Windows.Input.ICommand? _revertThresholdCommand;
        private System.Windows.Input.ICommand? _revertGainCommand;
        /// <summary>
        /// True while UpdateBasedOnPreset or UpdateVariationPreset is running. Each of them returns
        /// at once when the flag is already set, which stops the preset setter and the value
        /// matcher from calling back into each other.
        /// </summary>
        private bool _isModifying;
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
        /// Every dependency is required, and a null argument throws ArgumentNullException before
        /// the bypass view model, expander or variation list is built.
        /// </summary>
        public AudioCompressionViewModel(WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
                                         IGetPropertySetterProvider getPropertySetterProvider,
                                         IEffectModifier effectModifier,
                                         WPFCommonFiles.Interfaces.ITimelineSelectionState timelineSelectionState,
                                         Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory,
                                         IControlCommandCombiner controlCommandCombiner,
                                         IPresetableEffectViewModel  presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // EffectDef only returns a fixed definition, so it can be read here before
            // construction has finished.
            BypassableEffectViewModel = new WPFPropertiesPanel.Effects.BypassableEffectViewModel(_propertiesPanel, EffectDef);

            PropertiesExpander = new PropertiesExpander();

            // Built once, in the order Custom, High, Medium, Low, and never changed afterwards.
            VolumeVariations = new List<VolumeVariation>() { new VolumeVariation(VariationPresets.Custom),
                                                             new VolumeVariation(VariationPresets.High),
                                                             new VolumeVariation(VariationPresets.Medium),
                                                             new VolumeVariation (VariationPresets.Low)};
        }
        #endregion
        #region Public functions

        public EffectDef EffectDef
        {
            get { return EffectCollections.AudioCompressionDef; }
        }

        public int Ratio
        {
            get
            {
                return _ratio;
            }
            set
            {
                // SetProperty returns false when the value is unchanged, so writing the same ratio
                // again sends nothing to the panel. The int is widened to double for the panel
                // call.
                if (SetProperty(ref _ratio, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.WinCompressionRatio,
                                                                     _ratio,
                                                                     _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.Effect));
                }
            }
        }

        /// <summary>
        /// This flag is only stored and raised for binding; UpdateRevertableProperties sets it from
        /// the panel's list.
        /// </summary>
        public bool IsRatioRevertable
        {
            get
            {
                return _isRatioRevertable;
            }
            set
            {
                SetProperty(ref _isRatioRevertable, value);
            }
        }

        public int Threshold
        {
            get
            {
                return _threshold;
            }
            set
            {
                // Follows the same pattern as Ratio: only a real change reaches the panel, and the
                // int is passed as a double.
                if (SetProperty(ref _threshold, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.WinCompressionThreshold,
                                                                     _threshold,
                                                                     _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.Effect));
                }
            }
        }

        public bool IsThresholdRevertable
        {
            get
            {
                return _isThresholdRevertable;
            }
            set
            {
                SetProperty(ref _isThresholdRevertable, value);
            }
        }

        public int Gain
        {
            get
            {
                return _gain;
            }
            set
            {
                if (SetProperty(ref _gain, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(InteropDependencies.PropertiesPanel.PropertyType.WinCompressionGain,
                                                                     _gain,
                                                                     _getPropertySetterProvider.GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.Effect));
                }
            }
        }

        public bool IsGainRevertable
        {
            get
            {
                return _isGainRevertable;
            }
            set
            {
                SetProperty(ref _isGainRevertable, value);
            }
        }

        public VariationPresets VariationPreset
        {
            get
            {
                return _variationPreset;
            }
            set
            {
                // UpdateBasedOnPreset runs only when the preset actually changes.
                // IsVariationPresetEditable is then raised by name, because it is computed from
                // this property and has no setter of its own.
                if (SetProperty(ref _variationPreset, value))
                {
                    UpdateBasedOnPreset();
                    OnPropertyChanged("IsVariationPresetEditable");
                }
            }
        }

        public bool IsVariationPresetEditable
        {
            get
            {
                // Only Custom is editable; Low, Medium and High stand for fixed triples.
                return VariationPreset == VariationPresets.Custom;
            }
        }

        public IEnumerable<VolumeVariation> VolumeVariations { get; }

        private void RevertAll()
        {
            // The three compression values are reverted together, but the preset choice is not
            // part of this list.
            List<InteropDependencies.PropertiesPanel.PropertyType> propertyTypes = new()
            {
                InteropDependencies.PropertiesPanel.PropertyType.WinCompressionRatio,
                InteropDependencies.PropertiesPanel.PropertyType.WinCompressionThreshold,
                InteropDependencies.PropertiesPanel.PropertyType.WinCompressionGain
            };

            // The effect name string, the property list and the revert setter go to the panel in
            // one call, so all three values are restored as one revert.
            _propertiesPanel.RevertEffect("WinCompression",
                                          propertyTypes,
                                          _getPropertySetterProvider.GetRevertPropertySetter());
        }

        public System.Windows.Input.ICommand RevertAllCommand
        {
            get
            {
                // The command is created on first read and cached, so every binding gets the same
                // instance. Its can-execute always returns true.
                return _revertAllCommand ?? (_revertAllCommand = new RelayCommand(() => RevertAll(),
                                                                          () => true));
            }
        }

        public System.Windows.Input.ICommand RevertRatioCommand
        {
            get
            {
                // This command only asks the panel to revert the ratio and never writes _ratio
                // itself.
                return _revertRatioCommand ?? (_revertRatioCommand = new RelayCommand(() =>
                                                                              {
                                                                                  _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.WinCompressionRatio,
                                                                                                                       _getPropertySetterProvider.GetRevertPropertySetter());
                                                                              },
                                                                              () => true));
            }
        }

        public System.Windows.Input.ICommand RevertThresholdCommand
        {
            get
            {
                return _revertThresholdCommand ?? (_revertThresholdCommand = new RelayCommand(() =>
                                                                                  {
                                                                                      _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.WinCompressionThreshold,
                                                                                                                _getPropertySetterProvider.GetRevertPropertySetter());
                                                                                  },
                                                                                  () => true));
            }
        }

        public System.Windows.Input.ICommand RevertGainCommand
        {
            get
            {
                return _revertGainCommand ?? (_revertGainCommand = new RelayCommand(() =>
                                                                             {
                                                                                 _propertiesPanel.RevertPropertyValue(InteropDependencies.PropertiesPanel.PropertyType.WinCompressionGain,
                                                                                                           _getPropertySetterProvider.GetRevertPropertySetter());
                                                                             },
                                                                             () => true));
            }
        }

        /// <summary>
        /// Writes the chosen preset's triple through the public setters. Each value that actually
        /// changes is therefore sent to the panel and raises its own change notification.
        /// </summary>
        private void UpdateBasedOnPreset()
        {
            // Don't reenter
            if (_isModifying)
                return;

            // The flag is set before the writes, so a call to UpdateVariationPreset made while the
            // values change returns without choosing a preset again.
            _isModifying = true;

            // Grouping up to three panel writes between BeginCommandCombining and
            // EndCommandCombining lets them be combined into one command instead of three separate
            // ones.
            ControlCommandCombiner.BeginCommandCombining();

            // Custom has no case here: it writes nothing, but the combining block is still opened
            // and closed.
            switch (_variationPreset)
            {
                case VariationPresets.Low:
                    {
                        Ratio = RatioLow;

                        Threshold = ThresholdLow;

                        Gain = GainLow;
                        break;
                    }
                case VariationPresets.Medium:
                    {
                        Ratio = RatioMedium;

                        Threshold = ThresholdMedium;

                        Gain = GainMedium;
                        break;
                    }
                case VariationPresets.High:
                    {
                        Ratio = RatioHigh;

                        Threshold = ThresholdHigh;

                        Gain = GainHigh;
                        break;
                    }
            }

            ControlCommandCombiner.EndCommandCombining(false);

            _isModifying = false;
        }

        /// <summary>
        /// True only when all three values equal the Low constants; a single differing value fails
        /// the match.
        /// </summary>
        private bool IsLow()
        {
            return Ratio == RatioLow &&
                   Threshold == ThresholdLow &&
                   Gain == GainLow;
        }

        private bool IsMedium()
        {
            return Ratio == RatioMedium &&
                   Threshold == ThresholdMedium &&
                   Gain == GainMedium;
        }

        private bool IsHigh()
        {
            return Ratio == RatioHigh &&
                   Threshold == ThresholdHigh &&
                   Gain == GainHigh;
        }

        /// <summary>
        /// Maps the current triple back to a preset. For example, Ratio 10, Threshold -20 and Gain
        /// 9 selects Medium, while Ratio 12 with the same other two values matches no preset and
        /// selects Custom.
        /// </summary>
        public void UpdateVariationPreset()
        {
        
            // Don't reenter
            if (_isModifying)
                return;

            // Once the preset is Custom, this method leaves it there, even if the values later
            // match a preset again. Only setting VariationPreset directly moves it away from
            // Custom.
            if (VariationPreset == VariationPresets.Custom)
                return;

            // With the flag set, the call to UpdateBasedOnPreset made by the VariationPreset
            // setter returns at once. Naming a preset therefore never rewrites values that already
            // match it.
            _isModifying = true;

            // The checks run in Low, Medium, High order. The three triples differ from one
            // another, so at most one of them can match.
            if (IsLow())
            {
                VariationPreset = VariationPresets.Low;
            }

            else if (IsMedium())
            {
                VariationPreset = VariationPresets.Medium;
            }

            else if (IsHigh())
            {
                VariationPreset = VariationPresets.High;
            }

            else
            {
                VariationPreset = VariationPresets.Custom;
            }

            _isModifying = false;
        }

        /// <summary>
        /// Each flag becomes true only when its property type is in the list, and an empty list
        /// clears all three. The sequence is searched once per flag.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<InteropDependencies.PropertiesPanel.PropertyType> revertableProperties)
        {
            IsGainRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.WinCompressionGain);

            IsThresholdRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.WinCompressionThreshold);

            IsRatioRevertable = revertableProperties.Contains(InteropDependencies.PropertiesPanel.PropertyType.WinCompressionRatio);
        }

        /// <summary>
        /// Resets the values to the Medium triple and the preset to Medium. Values that change are
        /// sent to the panel. If VariationPreset then changes to Medium, UpdateBasedOnPreset writes
        /// the same values again; SetProperty sees them as unchanged, so nothing is sent twice. If
        /// the preset was already Medium, no preset update runs.
        /// </summary>
        public void Clear()
        {
            Ratio = RatioMedium;

            Threshold = ThresholdMedium;

            Gain = GainMedium;

            VariationPreset = VariationPresets.Medium;
        }
        #endregion
    }
}
