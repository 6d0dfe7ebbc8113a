/*
 * Describes the audio-only M4A export format, whose only settings are the audio settings.
 * Initialize enables the format only when the project has audio, then runs the base setup that
 * subscribes the change handler. Produce reads the chosen bitrate as an integer, puts it into an
 * M4AExporterSettings and asks the production service to write the file to the given temporary
 * path. LoadSettings takes only audio data from saved settings and ignores everything else.
 */
using System;
using System.ComponentModel;
using NeverTranslateNS;
using ObsaDex.Luma;
using WPFCommonFiles.Production;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    /// <summary>
    /// M4A exporter file type settings class
    /// </summary>
    public class M4AFileType : FileTypeItem
    {
        private readonly IProductionService _productionService;
        private readonly IProductionProjectProvider _productionProjectProvider;

        public ExporterAudioSettingsViewModel AudioSettings { get; }

        public M4AFileType(IProductionService productionService, IProductionProjectProvider productionProjectProvider,
                           ExporterAudioSettingsViewModel audioVM)
        {
            // All three dependencies are null-checked, so Initialize and Produce can use them
            // directly.
            _productionService = productionService ?? throw new ArgumentNullException(nameof(productionService));
            _productionProjectProvider = productionProjectProvider ?? throw new ArgumentNullException(nameof(productionProjectProvider));
            AudioSettings = audioVM ?? throw new ArgumentNullException(nameof(audioVM));

            Type = ExporterFileType.M4A;
            DisplayName = Resources.IDS_Exporter_Dialog_FileType_M4A;
            FileExtension = ".m4a";
            FormatAutomationId = NeverTranslateClass.NeverTranslate("t-FormatM4A");

            // The audio view model is the only entry, so the base Initialize subscribes only it
            // and its data.
            FileTypeSettings.Add(AudioSettings);
        }

        
        /// <inheritdoc />
        public override void Initialize(PropertyChangedEventHandler setting_PropertyChanged)
        {
            // Re-evaluated on every Initialize, so a project without audio disables this format
            // even if it was enabled before; the settings are still initialized and subscribed.
            IsEnabled = _productionProjectProvider.HasAudio();
            base.Initialize(setting_PropertyChanged);
        }

        public override ProductionResult Produce(string tempOutputFile)
        {
            var m4aSettings = CreateM4AExporterSettings();
            return _productionService.ProduceM4AFromExporter(tempOutputFile, m4aSettings);
        }

        private M4AExporterSettings CreateM4AExporterSettings()
        {
            var m4AExporterSettings = new M4AExporterSettings();
            // Only the bitrate is set; other M4A options keep whatever M4AExporterSettings starts
            // with.
            m4AExporterSettings.SetBitRate(AudioSettings.AudioData.AudioBitrate.GetBitrateInt());
            return m4AExporterSettings;
        }

        public override void LoadSettings(System.Collections.Generic.IEnumerable<ExporterSettingsData> typeSettings)
        {
            foreach (ExporterSettingsData data in typeSettings)
            {
                // Non-audio data such as dimensions or captions is skipped, since this format has
                // no view model for it.
                if (data is ExporterAudioData audioData)
                {
                    AudioSettings.LoadFrom(audioData);
                }
            }
        }

    }
}
