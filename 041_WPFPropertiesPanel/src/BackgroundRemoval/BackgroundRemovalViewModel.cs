/*
 * Backs the background-removal effect panel. It mirrors four effect values, two easing times and
 * the chosen ONNX model from the host, and forwards user edits back through IPropertiesPanel. Data
 * comes in through UpdateProperties, UpdateEasingData, UpdateOnnxModelRevertableProperties and
 * SetOnnxModel. Edits go out from the property setters as ChangeEffectPropertyValue,
 * ChangeEffectEaseIn/Out or ChangeOnnxModel calls. Each Is*Revertible flag feeds
 * HasRevertibleProperties, which gates RevertAllCommand. Initialize must run before a model can be
 * chosen by name, since it fills OnnxModelCollection and wires each item to the shared selection
 * command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using WPFCommonFiles.Effects;
using WPFCommonViewModel.Command;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using WPFSharedFiles.Extensions;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFPropertiesPanel.BackgroundRemoval
{
    public class BackgroundRemovalViewModel : WPFCommonViewModel.ViewModel.ViewModelBase, IBackgroundRemovalViewModel
    {
        /// <summary>
        /// Effect property names as the panel knows them. UpdateProperties matches them ignoring
        /// case, while the setters and revert commands send them exactly as written.
        /// </summary>
        private const string QualityPropertyName = "alphaMaskQualityLevel";
        private const string OpacityPropertyName = "backgroundOpacity";
        private const string BlurPropertyName = "blurBackgroundSigma";
        private const string FeatherPropertyName = "featherMaskSigma";
        
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IGetPropertySetterProvider _propertySetterProvider;
        private readonly IOnnxModelPopulator _onnxModelPopulator;
        private string _lastKnownSource = null!;
        /// <summary>
        /// Both start as null despite their non-nullable types. _selectedOnnxModel stays null until
        /// a model is selected, and ContainsMissingSource reads that null as a missing source.
        /// </summary>
        private OnnxModelViewModel _selectedOnnxModel = null!;
        private bool _shouldShowRevertOnnxModel;
        private bool _isOnnxModelIndeterminate;
        private ICommand? _setSelectedOnnxModelCommand;
        private ICommand? _revertOnnxModelCommand;
        private QualityLevel _quality;
        private bool _isQualityRevertible;
        private double _opacity;
        private bool _isOpacityRevertible;
        private double _blur;
        private bool _isBlurRevertible;
        private double _feather;
        private bool _isFeatherRevertible;
        private double _easeIn;
        private bool _isEaseInRevertible;
        private double _easeOut;
        private bool _isEaseOutRevertible;

        /// <summary>
        /// Filled by PopulateOnnxModels. Item names are the keys GetOnnxModelFromName searches.
        /// </summary>
        public ObservableCollection<OnnxModelViewModel> OnnxModelCollection { get; } = [];
        

        /// <summary>
        /// Starts true, so the GPU reads as supported until the host sets GPUSupportsAIEngine.
        /// </summary>
        private bool _GPUSupportsAIEngine = true;


        public BackgroundRemovalViewModel(
            IEffectModifier effectModifier,
            WPFCommonFiles.Interfaces.ITimelineSelectionState timelineSelectionState,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider propertySetterProvider,
            IPresetableEffectViewModel presetableEffectViewModel,
            IUrlLauncherGate urlLauncherGate,
            IOnnxModelPopulator onnxModelPopulator, IGetPropertySetterProvider getPropertySetter)
        {
            _onnxModelPopulator = onnxModelPopulator ?? throw new ArgumentNullException(nameof(onnxModelPopulator));
            // _propertySetterProvider is assigned twice. The propertySetterProvider argument,
            // assigned last, is the one kept, though both arguments must be non-null.
            _propertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));

            PropertiesExpander = new PropertiesExpander();
            // EffectDef reads a static definition, so it can be passed here before the rest of the
            // constructor has run.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            // ObservesCanExecute re-queries CanExecute whenever HasRevertibleProperties is raised.
            // That is why every Is*Revertible setter raises it.
            RevertAllCommand = new DelegateCommand(RevertAll)
                .ObservesCanExecute(() => HasRevertibleProperties);
            // The type strings match what each setter sends: Quality as an int, the other three as
            // doubles.
            RevertQualityCommand = new DelegateCommand(() => RevertProperty(QualityPropertyName, "int"));
            RevertOpacityCommand = new DelegateCommand(() => RevertProperty(OpacityPropertyName, "double"));
            RevertBlurCommand = new DelegateCommand(() => RevertProperty(BlurPropertyName, "double"));
            RevertFeatherCommand = new DelegateCommand(() => RevertProperty(FeatherPropertyName, "double"));
            RevertEaseInCommand = new DelegateCommand(RevertEaseIn);
            RevertEaseOutCommand = new DelegateCommand(RevertEaseOut);
            VisitSupportCommand = new DelegateCommand(VisitSupport);

            // Only Accurate and Balanced are offered. None is shown for an indeterminate quality
            // but cannot be picked.
            AlphaMaskOptions = new ObservableCollection<AlphaMask>()
            {
                new AlphaMask(QualityLevel.Accurate),
                new AlphaMask(QualityLevel.Balanced),
            };
        }

        public WPFCommonFiles.Interfaces.ITimelineSelectionState TimelineSelectionState { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// Computed on read; true only with two or more models.
        /// </summary>
        public bool HasMultipleOnnxModels => OnnxModelCollection.Count > 1;

        public string LastKnownSource
        {
            get => _lastKnownSource;
            set => SetProperty(ref _lastKnownSource, value);
        }

        /// <summary>
        /// True when no model is selected and the selection is not indeterminate, for example after
        /// SetOnnxModel with a name absent from the collection.
        /// </summary>
        public bool ContainsMissingSource => SelectedOnnxModel is null && !IsOnnxModelIndeterminate;

        public OnnxModelViewModel SelectedOnnxModel
        {
            get => _selectedOnnxModel;
            set
            {
                // Only a real change reaches the panel. Assigning null clears the selection
                // locally without calling ChangeOnnxModel.
                if (SetProperty(ref _selectedOnnxModel, value!))
                {
                    if (SelectedOnnxModel != null)
                    {
                        _propertiesPanel.ChangeOnnxModel(SelectedOnnxModel.Name);
                    }

                    OnPropertyChanged(nameof(ContainsMissingSource));
                }
            }
        }

        public bool ShouldShowRevertOnnxModel
        {
            get => _shouldShowRevertOnnxModel;
            set => SetProperty(ref _shouldShowRevertOnnxModel, value);
        }

        public bool IsOnnxModelIndeterminate
        {
            get => _isOnnxModelIndeterminate;
            set
            {
                if (SetProperty(ref _isOnnxModelIndeterminate, value))
                {
                    // The flag is stored before the selection is cleared. The
                    // ContainsMissingSource notification raised by SelectedOnnxModel therefore
                    // already sees the indeterminate state and reports false.
                    if (value)
                    {
                        SelectedOnnxModel = null!;                            
                    }
                    OnPropertyChanged(nameof(ContainsMissingSource));
                }
            }
        }
        

        /// <summary>
        /// One lazily built command is shared by every model item. Its string parameter is the
        /// model name passed to SetSelectedOnnxModel.
        /// </summary>
        public ICommand SetSelectedOnnxModelCommand => _setSelectedOnnxModelCommand ??= new RelayCommand<string>(SetSelectedOnnxModel, x => true);

        public ICommand RevertOnnxModelCommand => _revertOnnxModelCommand ??= new RelayCommand(RevertOnnxModel, () => true);


        /// <summary>
        /// Unknown names are ignored, so the current selection stays.
        /// </summary>
        public void SetSelectedOnnxModel(string onnxModelName)
        {
            var onnxModel = GetOnnxModelFromName(onnxModelName);
            if (onnxModel != null)
            {
                SelectedOnnxModel = onnxModel;                
            }
        }

        /// <summary>
        /// Uses an exact, case-sensitive name match. The first match wins, and null means there was
        /// no match.
        /// </summary>
        public OnnxModelViewModel? GetOnnxModelFromName(string onnxModelName) => OnnxModelCollection?.FirstOrDefault(item => item.Name == onnxModelName);

        /// <summary>
        /// Unlike SetSelectedOnnxModel, an unknown name clears the selection to null.
        /// ContainsMissingSource then becomes true unless the model is indeterminate.
        /// </summary>
        public void SetOnnxModel(string onnxModelNameInModel)
        {
            SelectedOnnxModel = GetOnnxModelFromName(onnxModelNameInModel)!;
        }

        public void PopulateOnnxModels()
        {
            try
            {
                // Clearing first avoids duplicates on repeat calls. If the populator throws
                // ArgumentException, the collection stays empty, SetOnnxModelCommand is skipped
                // and the method returns quietly.
                OnnxModelCollection.Clear();
                OnnxModelCollection.AddRange(_onnxModelPopulator.PopulateOnnxModels());
                // Wiring must follow the fill, since only items present at this point receive the
                // command.
                SetOnnxModelCommand();
            }
            catch (ArgumentException)
            {
                return;
            }
        }

        public void Initialize()
        {
            PopulateOnnxModels();
        }

        private void SetOnnxModelCommand()
        {
            if (OnnxModelCollection is null)
            {
                return;
            }

            foreach (var onnxViewModel in OnnxModelCollection)
            {
                onnxViewModel.SetOnnxModelCommand = SetSelectedOnnxModelCommand;
            }
        }

        public void RevertOnnxModel()
        {
            // Only the ONNX model property is reverted; the other effect properties are left
            // untouched.
            var revertableProperties = new List<PropertyType>
            {
                PropertyType.BackgroundRemovalOnnxModel
            };
            _propertiesPanel.RevertEffect("BackgroundRemoval", revertableProperties, _propertySetterProvider.GetRevertPropertySetter());
        }

        public void UpdateOnnxModelRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            // The revert button shows only when the host lists the ONNX model as revertible. An
            // empty list hides it.
            ShouldShowRevertOnnxModel = revertableProperties.Contains(PropertyType.BackgroundRemovalOnnxModel);
        }

        public void SetLastOnnxModelName(string lastOnnxModelName)
        {
            LastKnownSource = lastOnnxModelName;
        }

        private void VisitSupport()
        {
            // Opens the gate's learn-more target for unsupported GPUs; VisitSupportCommand is
            // bound to this method.
            _urlLauncherGate.LaunchUnsupportedGPULearnMore();
        }

        #region IEffectProperties Implementation

        /// <summary>
        /// Read from a shared definition. Its ModelName keys the property changes and reverts
        /// below.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.BackgroundRemovalDef;
        
        public IPropertiesExpander PropertiesExpander { get; }
        
        public IEffectModifier EffectModifier { get; }
        
        public ObservableCollection<AlphaMask> AlphaMaskOptions { get; }

        public bool GPUSupportsAIEngine
        {
            get => _GPUSupportsAIEngine;
            set => SetProperty(ref _GPUSupportsAIEngine, value);
        }

        public QualityLevel Quality
        {
            get => _quality;
            set
            {
                if (_quality != value)
                {
                    _quality = value;
                    // Sent as an int without a property setter. RevertQualityCommand passes the
                    // "int" type to match. The indeterminate None is only shown, never sent.
                    if (value != QualityLevel.None)
                        _propertiesPanel.ChangeEffectPropertyValue(this.EffectDef.ModelName, QualityPropertyName, (int)value);
                }

                // Raised even when the value is unchanged, so a bound selector re-reads the value
                // after an equal assignment.
                OnPropertyChanged(nameof(Quality));
            }
        }

        /// <summary>
        /// Like the other five revert flags, a change here raises HasRevertibleProperties so
        /// RevertAllCommand re-evaluates.
        /// </summary>
        public bool IsQualityRevertible
        {
            get => _isQualityRevertible;
            set
            {
                if (SetProperty(ref _isQualityRevertible, value))
                {
                    OnPropertyChanged(nameof(HasRevertibleProperties));
                }
            }
        }

        public double Opacity
        {
            get => _opacity;
            set
            {
                // The UI works in percent while the panel stores a fraction, so setting 75 sends
                // 0.75. Nothing is sent when SetProperty reports no change.
                if (SetProperty(ref _opacity, value))
                {
                    _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, OpacityPropertyName,
                        value / 100,
                        this._propertySetterProvider.
                            GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.Continuous));
                }
            }
        }

        public bool IsOpacityRevertible
        {
            get => _isOpacityRevertible;
            set
            {
                if (SetProperty(ref _isOpacityRevertible, value))
                {
                    OnPropertyChanged(nameof(HasRevertibleProperties));
                }
            }
        }

        public double Blur
        {
            get => _blur;
            set
            {
                // The blur sigma is passed through unscaled, with the same continuous-category
                // setter used for opacity and feather.
                if (SetProperty(ref _blur, value))
                {
                    _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, BlurPropertyName,
                        value,
                        this._propertySetterProvider.
                            GetPropertySetter((WPFCommonFiles.DataTypes.PropertyCategory.Continuous)));
                }
            }
        }

        public bool IsBlurRevertible
        {
            get => _isBlurRevertible;
            set
            {
                if (SetProperty(ref _isBlurRevertible, value))
                {
                    OnPropertyChanged(nameof(HasRevertibleProperties));
                }
            }
        }

        public double Feather
        {
            get => _feather;
            set
            {
                if (SetProperty(ref _feather, value))
                {
                    _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, FeatherPropertyName,
                        value,
                        this._propertySetterProvider.
                            GetPropertySetter(WPFCommonFiles.DataTypes.PropertyCategory.Continuous));
                }
            }
        }

        public bool IsFeatherRevertible
        {
            get => _isFeatherRevertible;
            set
            {
                if (SetProperty(ref _isFeatherRevertible, value))
                {
                    OnPropertyChanged(nameof(HasRevertibleProperties));
                }
            }
        }

        public double EaseIn
        {
            get => _easeIn;
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // Easing goes through its own panel call, keyed by the literal effect name,
                    // rather than through ChangeEffectPropertyValue.
                    _propertiesPanel.ChangeEffectEaseIn("BackgroundRemoval", value);
                }
            }
        }

        public bool IsEaseInRevertible
        {
            get => _isEaseInRevertible;
            set
            {
                if (SetProperty(ref _isEaseInRevertible, value))
                {
                    OnPropertyChanged(nameof(HasRevertibleProperties));
                }
            }
        }

        public double EaseOut
        {
            get => _easeOut;
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    _propertiesPanel.ChangeEffectEaseOut("BackgroundRemoval", value);
                }
            }
        }

        public bool IsEaseOutRevertible
        {
            get => _isEaseOutRevertible;
            set
            {
                if (SetProperty(ref _isEaseOutRevertible, value))
                {
                    OnPropertyChanged(nameof(HasRevertibleProperties));
                }
            }
        }

        public ICommand RevertAllCommand { get; }
        public ICommand RevertQualityCommand { get; }
        public ICommand RevertOpacityCommand { get; }
        public ICommand RevertBlurCommand { get; }
        public ICommand RevertFeatherCommand { get; }
        public ICommand RevertEaseInCommand { get; }
        public ICommand RevertEaseOutCommand { get; }
        public ICommand VisitSupportCommand { get; }
        
        /// <summary>
        /// Reverts every property of the effect in one call. It is enabled only while
        /// HasRevertibleProperties is true.
        /// </summary>
        private void RevertAll()
        {
            _propertiesPanel.RevertAllEffectProperties(EffectDef.ModelName, _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(string propertyName, string propertyType)
        {
            // Uses the revert setter rather than the continuous setter used for edits.
            _propertiesPanel.RevertEffectPropertyValue(EffectDef.ModelName, propertyName, propertyType, _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertEaseIn()
        {
            // Easing reverts take no property setter, unlike the value reverts.
            _propertiesPanel.RevertEffectEaseIn(EffectDef.ModelName);
        }

        private void RevertEaseOut()
        {
            _propertiesPanel.RevertEffectEaseOut(EffectDef.ModelName);
        }
        
        /// <summary>
        /// Any one of the six flags being set enables RevertAllCommand; all false disables it.
        /// </summary>
        public bool HasRevertibleProperties => IsQualityRevertible
                                               || IsOpacityRevertible
                                               || IsBlurRevertible
                                               || IsFeatherRevertible
                                               || IsEaseInRevertible
                                               || IsEaseOutRevertible;
        
        public void UpdateProperties(IEnumerable<DynamicProperty> properties)
        {
            // Matches names ignoring case, so "BackgroundOpacity" finds backgroundOpacity. A
            // property missing from the list leaves its current value and flag as they were.
            DynamicProperty? GetPropertyFromName(string propertyName) => properties.FirstOrDefault(p => p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));

            // Values are assigned through the public setters, so a value that differs from the
            // current one is also sent back to the panel, unlike in UpdateEasingData.
            var qualityProperty = GetPropertyFromName(QualityPropertyName);
            if (qualityProperty != null)
            {
                // An indeterminate value maps to None, which the Quality setter keeps local.
                // Otherwise the boxed value is cast straight to the enum.
                Quality = qualityProperty.IsIndeterminate ? QualityLevel.None : (QualityLevel)qualityProperty.Value;
                IsQualityRevertible = qualityProperty.IsRevertible;
            }

            var opacityProperty = GetPropertyFromName(OpacityPropertyName);
            if (opacityProperty != null)
            {
                // Scales the stored fraction to percent, so 0.4 becomes 40. The unbox needs a
                // boxed double, or it throws InvalidCastException.
                Opacity = (double)opacityProperty.Value * 100;
                IsOpacityRevertible = opacityProperty.IsRevertible;
            }

            var blurProperty = GetPropertyFromName(BlurPropertyName);
            if (blurProperty != null)
            {
                Blur = (double)blurProperty.Value;
                IsBlurRevertible = blurProperty.IsRevertible;
            }

            var featherProperty = GetPropertyFromName(FeatherPropertyName);
            if (featherProperty != null)
            {
                Feather = (double)featherProperty.Value;
                IsFeatherRevertible = featherProperty.IsRevertible;
            }
        }

        public void UpdateEasingData(EffectEasingData effectEasingData)
        {
            // The ease values are stored before the revert flags, in the fields directly, so they
            // are not pushed back to the panel.
            SetProperty(ref _easeIn, effectEasingData.EaseInSeconds, nameof(EaseIn));
            SetProperty(ref _easeOut, effectEasingData.EaseOutSeconds, nameof(EaseOut));
            // The flags are set last, so HasRevertibleProperties is raised after the new ease
            // values are in place.
            IsEaseInRevertible = effectEasingData.IsEaseInRevertible;
            IsEaseOutRevertible = effectEasingData.IsEaseOutRevertible;
        }
        #endregion
    }
}
