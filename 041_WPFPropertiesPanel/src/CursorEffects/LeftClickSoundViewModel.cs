/*
 * Backs the left-click sound panel. The chosen sound file name and a volume are kept in fields. On
 * change, they are written to the properties panel through the Effect-category setter: the file
 * name as a string property and the volume as a double. Revert commands restore these two property
 * types with the revert setter, and UpdateRevertableProperties sets their flags. Preview builds a
 * path from the program's sound-effects media folder and FileName, then asks the panel to play it
 * at the current volume. ClickSounds is a fixed two-entry list built in the constructor.
 */
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using ClickSound = WPFPropertiesPanel.ViewModel.CursorEffects.ClickSound;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.CursorEffects
{
    public class LeftClickSoundViewModel : ViewModelBase, ILeftClickSoundViewModel, IControlCommandCombinerProvider
    {
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;
        private readonly IProgramInfoGate _programInfoGate;

        public LeftClickSoundViewModel(WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider,
            IProgramInfoGate programInfoGate, IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState, IThemeColorPaletteFactory themeColorPaletteFactory,
            IControlCommandCombiner controlCommandCombiner, IPresetableEffectViewModel presetableEffectViewModel)
        {
            // Each dependency must be non-null, or the constructor throws ArgumentNullException.
            // This includes the program info gate, which only Preview uses.
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            // This is built after the checks because it needs _propertiesPanel. EffectDef is
            // always LeftClickSoundDef here.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();

            // Callers enumerating ClickSounds see MouseClick first, then LaptopClick. This class
            // never changes the list afterwards.
            ClickSounds = new List<ClickSound>()
            {
                new ClickSound(ViewModel.CursorEffects.ClickSoundType.MouseClick),
                new ClickSound(ViewModel.CursorEffects.ClickSoundType.LaptopClick),
            };
        }

        public IEffectModifier EffectModifier { get; }

        public EffectDef EffectDef => EffectCollections.LeftClickSoundDef;

        public IEnumerable<ClickSound> ClickSounds { get; }

        private string _fileName;
        public string FileName
        {
            get => _fileName;
            set
            {
                if(SetProperty(ref _fileName, value))
                {
                    // Unlike the Volume setter, this change is bracketed by the injected combiner.
                    // Begin runs before the panel call and End runs after it, so the string change
                    // happens between the two.
                    ControlCommandCombiner.BeginCommandCombining();
                    _propertiesPanel.ChangeEffectStringPropertyValue(PropertyType.LeftClickSoundFileName, _fileName, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                    ControlCommandCombiner.EndCommandCombining(false);
                }
            }
        }

        private bool _isFileNameRevertable;
        public bool IsFileNameRevertable
        {
            get => _isFileNameRevertable;
            set => SetProperty(ref _isFileNameRevertable, value);
        }

        private double _volume;
        public double Volume
        {
            get => _volume;
            set
            {
                if (SetProperty(ref _volume, value))
                {
                    // Volume is held in hundredths, so setting 75 sends 0.75 to
                    // LeftClickSoundVolume.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.LeftClickSoundVolume, _volume / 100.0d, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Effect));
                }
            }
        }

        private bool _isVolumeRevertable;
        public bool IsVolumeRevertable
        {
            get => _isVolumeRevertable;
            set => SetProperty(ref _isVolumeRevertable, value);
        }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IControlCommandCombiner ControlCommandCombiner { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        private void RevertAll()
        {
            // Only these two types are reverted, which are the same two that the setters write and
            // that UpdateRevertableProperties tracks.
            var propertiesToRevert = new List<PropertyType>
                {
                    PropertyType.LeftClickSoundVolume,
                    PropertyType.LeftClickSoundFileName,
                };

            // Both properties are restored in one RevertEffect call keyed by the "LeftClickSound"
            // name, using the revert setter.
            _propertiesPanel.RevertEffect("LeftClickSound", propertiesToRevert, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private ICommand _revertAllCommand;
        /// <summary>
        /// Like the other commands here, this is created on first read, cached through ??=, and
        /// never disabled, because its can-execute delegate returns true.
        /// </summary>
        public ICommand RevertAllCommand => _revertAllCommand ??= new RelayCommand(RevertAll, () => true);

        private ICommand _revertFileNameCommand;
        public ICommand RevertFileNameCommand => _revertFileNameCommand ??= new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickSoundFileName, _getPropertySetterProvider.GetRevertPropertySetter()), () => true);

        private ICommand _revertVolumeCommand;
        public ICommand RevertVolumeCommand => _revertVolumeCommand ??= new RelayCommand(() => _propertiesPanel.RevertPropertyValue(PropertyType.LeftClickSoundVolume, _getPropertySetterProvider.GetRevertPropertySetter()), () => true);

        private void Preview()
        {
            // The media folder is joined with FileName: a folder X and a name click.wav give
            // X\click.wav. If FileName is an absolute path, Path.Combine returns it unchanged, and
            // a null FileName makes Path.Combine throw ArgumentNullException.
            var soundFilePath = Path.Combine(_programInfoGate.GetMediaFolderForSoundFX(), FileName);

            // Volume / 100 scales the same way as the Volume setter, so 50 previews at 0.5. It
            // reads this view model's current value, not a value fetched from the effect.
            _propertiesPanel.PreviewClickSound(soundFilePath, Volume / 100);
        }

        private ICommand _previewCommand;
        public ICommand PreviewCommand => _previewCommand ??= new RelayCommand(Preview, () => true);

        /// <summary>
        /// A type missing from the sequence clears its flag. The sequence is enumerated twice, once
        /// per flag.
        /// </summary>
        public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
        {
            IsFileNameRevertable = revertableProperties.Contains(PropertyType.LeftClickSoundFileName);
            IsVolumeRevertable = revertableProperties.Contains(PropertyType.LeftClickSoundVolume);
        }
    }
}
