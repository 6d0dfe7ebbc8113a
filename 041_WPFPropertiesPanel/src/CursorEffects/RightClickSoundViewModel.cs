/*
 * Backs the properties panel editor for the right-click sound cursor effect, which has a sound
 * file name and a volume. When a setter's SetProperty call returns true, the new value is pushed
 * to _propertiesPanel through the effect-category setter, with the file name change bracketed by
 * the command combiner. Revert commands restore one property or both through the revert setter,
 * and UpdateRevertableProperties sets the two matching flags. PreviewCommand asks the panel to
 * play the current file from the sound media folder at the current volume without changing the
 * effect.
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
using Theming.Colors;
using InteropDependencies.Project;
using InteropDependencies.ApplicationInfo;
using System.IO;
using InteropDependencies.Effects;
using ClickSound = WPFPropertiesPanel.ViewModel.CursorEffects.ClickSound;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.CursorEffects
{
    public class RightClickSoundViewModel : ViewModelBase, IRightClickSoundViewModel, IControlCommandCombinerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        /// <summary>
        /// Supplies the sound media folder that Preview combines with FileName.
        /// </summary>
        private readonly IProgramInfoGate _programInfoGate;

        /// <summary>
        /// Local copies of the edited values; getters return these and never read back from the
        /// panel.
        /// </summary>
        private string _fileName;
        private bool _isFileNameRevertable;
        private double _volume;
        private bool _isVolumeRevertable;
        private ICommand _revertAllCommand;
        private ICommand _revertFileNameCommand;
        private ICommand _revertVolumeCommand;
        private ICommand _previewCommand;

        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IBypassableEffectViewModel BypassableEffectViewModel { get; }
        public IPropertiesExpander PropertiesExpander { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        /// <summary>
        /// All dependencies are required and checked for null; the constructor also fills
        /// ClickSounds with its fixed choices.
        /// </summary>
        public RightClickSoundViewModel(IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetterProvider,
            IProgramInfoGate programInfoGate,
            IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IControlCommandCombiner controlCommandCombiner,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));

            this.EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            this.TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            this.ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            this.ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            this.PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            this.BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, this.EffectDef);
            this.PropertiesExpander = new PropertiesExpander();
            // A fixed two-item list built once here; it is exposed only as IEnumerable and never
            // replaced afterwards.
            this.ClickSounds = new List<ClickSound> { new ClickSound(ViewModel.CursorEffects.ClickSoundType.MouseClick), new ClickSound(ViewModel.CursorEffects.ClickSoundType.LaptopClick) };
        }

        public EffectDef EffectDef => EffectCollections.RightClickSoundDef;

        public IEnumerable<ClickSound> ClickSounds { get; }

        public string FileName
        {
            get => _fileName;
            set
            {
                // The panel update runs only when SetProperty returns true.
                if (SetProperty(ref _fileName, value))
                {
                    // The string change is wrapped in BeginCommandCombining and
                    // EndCommandCombining on the shared combiner, so these two calls must stay
                    // paired around the panel call.
                    ControlCommandCombiner.BeginCommandCombining();
                    _propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.RightClickSoundFileName, _fileName, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    ControlCommandCombiner.EndCommandCombining(false);
                }
            }
        }
        public bool IsFileNameRevertable { get => _isFileNameRevertable; set => SetProperty(ref _isFileNameRevertable, value); }

        public double Volume
        {
            get => _volume;
            set
            {
                if (SetProperty(ref _volume, value))
                {
                    // Volume is held in percent and sent as a fraction: 80 becomes 0.8.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.RightClickSoundVolume, _volume / (double)(100), _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }
        public bool IsVolumeRevertable { get => _isVolumeRevertable; set => SetProperty(ref _isVolumeRevertable, value); }

        private void RevertAll()
        {
            // Both editable properties are listed, so RevertAll restores the whole effect, passing
            // "RightClickSound" along with them.
            var revertProperties = new List<PropertyType> { PropertyType.RightClickSoundVolume, PropertyType.RightClickSoundFileName };

            _propertiesPanel.RevertEffect("RightClickSound",
                revertProperties, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// Each command is created on first read and then reused; its can-execute lambda always
        /// returns true.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??= new RelayCommand(RevertAll, () => { return true; });

        public ICommand RevertFileNameCommand => _revertFileNameCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickSoundFileName, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; });

        public ICommand RevertVolumeCommand => _revertVolumeCommand ??= new RelayCommand(() =>
        {
            _propertiesPanel.RevertPropertyValue(PropertyType.RightClickSoundVolume, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () => { return true; });

        /// <summary>
        /// Preview uses the current local values: the file name is resolved against the media
        /// folder, and the volume is scaled the same way as in the Volume setter, so 50 becomes
        /// 0.5.
        /// </summary>
        private void Preview()
        {
            // Path.Combine throws ArgumentNullException while FileName is still null, and it
            // returns FileName unchanged when FileName is already a rooted path.
            var fileName = Path.Combine(_programInfoGate.GetMediaFolderForSoundFX(), FileName);
            _propertiesPanel.PreviewClickSound(fileName, Volume / 100.0);
        }

        public ICommand PreviewCommand => _previewCommand ??= new RelayCommand(Preview, () => { return true; });

        /// <summary>
        /// With an empty list both flags become false.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsFileNameRevertable = revertableProperties.Contains(PropertyType.RightClickSoundFileName);
            IsVolumeRevertable = revertableProperties.Contains(PropertyType.RightClickSoundVolume);
        }
    }
}
