/*
 * Abstract base for one export format in the exporter dialog. It holds the format's identity and
 * the list of settings view models that subclasses fill, and it requires subclasses to produce
 * output and load saved settings. Initialize prepares each setting view model and hooks one change
 * handler to both the view model and its data, so edits in any tab reach the same handler.
 * Subclasses that add settings in Initialize must do so before calling this base version.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using Prism.Mvvm;
using WPFCommonFiles.Exporter.Presets;
using WPFCommonFiles.Production;

namespace WPFCommonFiles.Exporter
{
    public abstract class FileTypeItem : BindableBase
    {
        private int _selectedSettingIndex;
        public ExporterFileType Type { get; set; }
        public string DisplayName { get; set; }
        public string FileExtension { get; set; }

        /// <summary>
        /// Controls that show items by ToString display the format name.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// Subclasses add their view models here in constructor order; that order is the order
        /// Initialize visits them.
        /// </summary>
        public ObservableCollection<ExporterSettingsViewModel> FileTypeSettings { get; } = new();

        public abstract ProductionResult Produce(string tempOutputFile);
        public abstract void LoadSettings(IEnumerable<ExporterSettingsData> typeSettings);

        public ExporterPreset LastPreset { get; set; }

        public bool IsEnabled { get; set; } = true;

        public string FormatAutomationId { get; set; }

        public virtual void Initialize(PropertyChangedEventHandler setting_PropertyChanged)
        {
            // Only settings already in the collection are initialized and subscribed; a setting
            // added after this loop gets no handler.
            foreach (ExporterSettingsViewModel settingV in FileTypeSettings)
            {
                settingV.Initialize();
                settingV.PropertyChanged += setting_PropertyChanged;
                settingV.SettingsData.PropertyChanged += setting_PropertyChanged;
                // The smart player settings also receive the handler through a callback, in
                // addition to the two subscriptions above.
                if (settingV is ExporterSmartPlayerSettingsViewModel smartPlayerSettingViewModel)
                {
                    smartPlayerSettingViewModel.SetCallback(setting_PropertyChanged);
                }
            }
        }

        protected FileTypeItem() {}

        /// <summary>
        /// Empty default hooks; formats that need work before or after producing override them.
        /// </summary>
        public virtual void PostProduction(string tempOutputFile, string outputFilePath) { }

        public virtual void StartProduction() { }

        public int SelectedSettingIndex
        {
            get => _selectedSettingIndex;
            set => SetProperty(ref _selectedSettingIndex, value);
        }
    }
}
