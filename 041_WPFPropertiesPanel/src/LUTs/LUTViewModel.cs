/*
 * View model for a LUT colour effect panel, holding the intensity and the selected LUT source.
 * User edits are written to the properties panel. Model state comes back through the Update*
 * methods. The source list holds sorted file entries followed by separators and command entries
 * for import and removal; choosing a command entry runs its command instead of changing the
 * selection. While live preview is active, change notifications for the source-related properties
 * are withheld. Blending-range work is handed to a child BlendingRangeViewModel, and the list is
 * rebuilt whenever the import-finished or migrated events fire.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using WPFCommonFiles.AttachedBehaviors;
using System.Threading.Tasks;
using WPFPropertiesPanel.BlendingRange;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Project;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Helpers;
using WPFPropertiesPanel.Helpers;
using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.ViewModel;
using WPFSharedFiles.Extensions;
using WPFCommonFiles.LUTs;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.LUTs
{
    public class LUTViewModel : BindableBase, ILUTViewModel, IControlCommandCombinerProvider, ILivePreviewable
    {
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _propertySetterProvider;
        private readonly ILUTFileSourcePopulator _fileSourcePopulator;
        private readonly ILUTFileImporter _lutFileImporter;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILUTFileRemover _lutFileRemover;

        private double _intensity;
        private bool _isIntensityRevertable;
        private ILUTSource _source;
        private bool _isSourceRevertable;
        /// <summary>
        /// An empty or whitespace name means no source is missing, as IsSourceMissing tests.
        /// </summary>
        private string _missingSourceName = string.Empty;

        private ICommand? _revertAllCommand;
        private ICommand? _revertIntensityCommand;
        private ICommand? _revertSourceCommand;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public IControlCommandCombiner ControlCommandCombiner { get; }

        public ObservableCollection<ILUTSource> Sources { get; } = new ObservableCollection<ILUTSource>();

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IBlendingRangeViewModel BlendingRangeViewModel { get; }

        public LUTViewModel(
            IEffectModifier effectModifier,
            ITimelineSelectionState timelineSelectionState,
            IPresetableEffectViewModel presetableEffectViewModel,
            IControlCommandCombiner controlCommandCombiner,
            IProgramInfoGate programInfoGate,
            WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider propertySetterProvider,
            ILUTFileSourcePopulator fileSourcePopulator,
            ILUTFileImporter lutFileImporter,
            IEventAggregator eventAggregator,
            ILUTFileRemover lutFileRemover)
        {
            //Initialize injected dependencies and throw exception if not set
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            // The gate is only null-checked here and passed on to BlendingRangeViewModel; it is
            // not stored.
            _ = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
            _fileSourcePopulator = fileSourcePopulator ?? throw new ArgumentNullException(nameof(fileSourcePopulator));
            _lutFileImporter = lutFileImporter ?? throw new ArgumentNullException(nameof(lutFileImporter));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _lutFileRemover = lutFileRemover ?? throw new ArgumentNullException(nameof(lutFileRemover));
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();

            // The "LutEffect" key is also used by RevertAll to look up the same blending-range
            // parameters, so the two must stay in step.
            BlendingRangeViewModel = new BlendingRangeViewModel(
                "LutEffect",
                _propertiesPanel,
                _propertySetterProvider,
                programInfoGate,
                ControlCommandCombiner,
                hasIntensity: true);

            PopulateSources();

            // Both events lead to UpdateSources, which rebuilds the list and forces a UI refresh.
            _eventAggregator
                .GetEvent<ImportLUTFilesFinishedEvent>()
                .Subscribe(UpdateSources);
            _eventAggregator
                .GetEvent<LUTsMigrated>()
                .Subscribe(UpdateSources);
        }

        public InteropDependencies.Effects.EffectDef EffectDef => EffectCollections.ColorLUTDef;

        private void PopulateSources()
        {
            // The current selection is captured before Clear so it can be found again by
            // DisplayName among the rebuilt entries.
            var source = Source;

            Sources.Clear();
            Sources.AddRange(_fileSourcePopulator.PopulateAll()
                .OrderBy(lutFileSource => lutFileSource.DisplayName));

            Sources.AddRange(new ObservableCollection<ILUTSource>()
            {
                new Separator(),
                new LUTCommandSource(Resources.IDS_LUT_File_Import,
                    new DelegateCommand(ImportFiles)),
                new Separator(),
                new LUTCommandSource(Resources.IDS_LUT_Remove_File,
                    new DelegateCommand(RemoveFiles, () => _fileSourcePopulator.PopulateUser().Any()))
            });

            // If no entry matches, the setter receives null, which it ignores, so _source keeps
            // its old object. A match goes through UpdateFileSourceInModel and, being a different
            // instance, writes its file name to the model again.
            Source = source == null ? null : Sources.FirstOrDefault(s => s.DisplayName == source.DisplayName);
        }

        private void RemoveFiles()
        {
            // The list is rebuilt only when Remove reports success.
            if (_lutFileRemover.Remove())
            {
                PopulateSources();
            }
        }

        private void UpdateFileSourceInModel(LUTFileSource fileSource)
        {
            //This check prevents the model from being updated when the user switches between the File Source and its associated Command Source
            if (!ReferenceEquals(_source, fileSource))
            {
                _source = fileSource;
                _propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.LutSelectedCubeFileName, fileSource.FileName, _propertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
            }

            // The notification is raised even when the reference did not change, so the view
            // re-reads Source after a command entry was picked.
            if (!IsLivePreviewActive)
            {
                RaisePropertyChanged(nameof(Source));
            }
        }

        private void ExecuteCommand(ICommand command)
        {
            // The setter returns without waiting for the command, which then runs on the
            // dispatcher thread.
            Task.Run(() =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    command.Execute(null);
                });
            });
        }

        #region Interface

        public double Intensity
        {
            get { return _intensity; }
            set
            {
                // SetProperty returns true only for a changed value. For 75, the model receives
                // 0.75, while the blending range receives the raw 75.
                if (SetProperty(ref _intensity, value))
                {
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LutIntensity, value / 100d, _propertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    BlendingRangeViewModel.UpdateIntensityParameter(value);
                }
            }
        }

        public bool IsIntensityRevertable
        {
            get { return _isIntensityRevertable; }
            set { SetProperty(ref _isIntensityRevertable, value); }
        }

        public ILUTSource Source
        {
            get { return _source; }
            set
            {
                // Any other value, including null and Separator, is ignored, and no notification
                // is raised.
                if (value is LUTFileSource fileSource)
                {
                    UpdateFileSourceInModel(fileSource);
                }

                if (value is LUTCommandSource commandSource)
                {
                    ExecuteCommand(commandSource.Command);
                }
            }
        }

        public bool IsSourceRevertable
        {
            get { return _isSourceRevertable; }
            set
            {
                // The value is stored even during live preview; only the notification is held
                // back.
                _isSourceRevertable = value;
                if (!IsLivePreviewActive)
                {
                    RaisePropertyChanged(nameof(IsSourceRevertable));
                }
            }
        }

        private void UpdateIndeterminateFileSource()
        {
            SetSourceNull();
        }

        private void SetSourceNull()
        {
            // The field is cleared directly because the Source setter ignores null; nothing is
            // written to the model.
            _source = null;

            if (!IsLivePreviewActive)
            {
                RaisePropertyChanged(nameof(Source));
            }
        }

        public void UpdateFileSource(string fileName)
        {
            // The match is an exact, case-sensitive FileName comparison.
            if (Sources.OfType<LUTFileSource>().Any(s => s.FileName.Equals(fileName)))
            {
                Source = Sources.OfType<LUTFileSource>().First(s => s.FileName.Equals(fileName));
                MissingSourceName = string.Empty;
            }
            else
            {
                // For "luts\Warm.cube" the missing name becomes "Warm", and the selection is
                // cleared without touching the model.
                MissingSourceName = Path.GetFileNameWithoutExtension(fileName);
                SetSourceNull();
            }
        }

        public bool IsSourceMissing => !string.IsNullOrWhiteSpace(MissingSourceName);

        public string MissingSourceName
        {
            get { return _missingSourceName; }
            set
            {
                _missingSourceName = value;
                // During live preview both notifications are skipped; SyncLiveProperties later
                // forces a full UI update instead.
                if (!IsLivePreviewActive)
                {
                    RaisePropertyChanged(nameof(MissingSourceName));
                    RaisePropertyChanged(nameof(IsSourceMissing));
                }
            }
        }

        public void UpdateIndeterminateProperties(IEnumerable<PropertyType> indeterminateProperties)
        {
            // An indeterminate file name clears the selection; the blending range receives the
            // full set to handle its own properties.
            if (indeterminateProperties.Contains(PropertyType.LutSelectedCubeFileName))
            {
                UpdateIndeterminateFileSource();
            }

            BlendingRangeViewModel.UpdateIndeterminateProperties(indeterminateProperties);
        }

        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsIntensityRevertable = revertableProperties.Contains(PropertyType.LutIntensity);
            IsSourceRevertable = revertableProperties.Contains(PropertyType.LutSelectedCubeFileName);
            BlendingRangeViewModel.UpdateRevertableProperties(revertableProperties);
        }

        public void UpdateBlendingRangeChannelParameters(int value)
        {
            BlendingRangeViewModel.UpdateChannelParameter(value);
        }

        public void UpdateBlendingRangeBrightnessParameters(PropertyType propertyType, double value)
        {
            BlendingRangeViewModel.UpdateBrightnessParameter(propertyType, value);
        }

        public void UpdateBlendingRangePreset()
        {
            BlendingRangeViewModel.UpdatePreset();
        }

        private void RevertAll()
        {
            // Intensity, the cube file name and all blending-range parameters of the effect are
            // reverted together in one call.
            IEnumerable<PropertyType> properties = new List<PropertyType>() { PropertyType.LutIntensity, PropertyType.LutSelectedCubeFileName }
                .Concat(EffectHelper.GetBlendingRangeParameters("LutEffect"));
            _propertiesPanel.RevertEffect("LutEffect", properties, _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(PropertyType propertyType)
        {
            _propertiesPanel.RevertPropertyValue(propertyType, _propertySetterProvider.GetRevertPropertySetter());
        }

        #endregion

        public ICommand RevertAllCommand
        {
            // Each command is created on first access and then reused.
            get { return _revertAllCommand ??= new DelegateCommand(RevertAll); }
        }

        public ICommand RevertIntensityCommand
        {
            get { return _revertIntensityCommand ??= new DelegateCommand(() => RevertProperty(PropertyType.LutIntensity)); }
        }

        public ICommand RevertSourceCommand
        {
            get { return _revertSourceCommand ??= new DelegateCommand(() => RevertProperty(PropertyType.LutSelectedCubeFileName)); }
        }

        #region LivePreviewable

        /// <summary>
        /// Set from outside; while true, Source, MissingSourceName and IsSourceRevertable change
        /// without raising notifications.
        /// </summary>
        public bool IsLivePreviewActive { get; set; }

        public void RunLivePreview(object livePreviewItem)
        {
            // Only file entries are previewed, and the setter writes the file name to the model,
            // so previewing changes the model too.
            if (livePreviewItem is LUTFileSource source)
            {
                Source = source;
            }
        }

        public void SyncLiveProperties()
        {
            _propertiesPanel.ForceUIUpdate();
        }

        #endregion

        private void ImportFiles()
        {
            // The list is not refreshed here; the refresh arrives through the
            // ImportLUTFilesFinishedEvent subscription.
            _lutFileImporter.ImportFilesWithImportDialog();
        }

        private void UpdateSources()
        {
            PopulateSources();
            // After the rebuild, the panel is asked to push the model state back, which restores
            // intensity, revert flags and the selection.
            _propertiesPanel.ForceUIUpdate();
        }
    }
}
