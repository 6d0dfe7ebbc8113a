/*
 * Describes the MP4 export format with dimension, video encoding and audio settings, plus captions
 * settings added when the project provider reports captions. Produce gathers width, height, audio
 * bitrate, keyframe interval, frame rate, quality and the GPU flag into an MP4ExporterSettings,
 * always with the main video profile, and passes it with the captions render flag to the
 * production service. LoadSettings routes saved data to the matching view model by runtime type.
 * Unlike GIF, this format does not change the dimension data's even-number rule.
 */
using System;
using InteropDependencies.Captions;
using NeverTranslateNS;
using ObsaDex.Luma;
using WPFCommonFiles.Production;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    /// <summary>
    /// MP4 exporter file type settings class
    /// </summary>
    public class MP4FileType : FileTypeItem
    {
        private readonly IProductionService _productionService;
        private readonly IProductionProjectProvider _productionProjectProvider;

        public ExporterDimensionSettingsViewModel DimensionSetting { get; }
        public ExporterMP4EncodingSettingsViewModel VideoSettings { get; }
        public ExporterAudioSettingsViewModel AudioSettings { get; }

        public ExporterCaptionsSettingsViewModel CaptionsSettings { get; }

        public MP4FileType(ExporterDimensionSettingsViewModel dimensionVM,
                            ExporterMP4EncodingSettingsViewModel encodingVM,
                            ExporterAudioSettingsViewModel audioVM,
                            ExporterCaptionsSettingsViewModel captionVM,
                            IProductionService productionService, IProductionProjectProvider ProductionProjectProvider)
        {
            // Each dependency and view model is null-checked, so Produce and LoadSettings read
            // them without checks.
            _productionService = productionService ?? throw new ArgumentNullException(nameof(productionService));
            _productionProjectProvider = ProductionProjectProvider ?? throw new ArgumentNullException(nameof(ProductionProjectProvider));

            DimensionSetting = dimensionVM ?? throw new ArgumentNullException(nameof(dimensionVM));
            VideoSettings = encodingVM ?? throw new ArgumentNullException(nameof(encodingVM));
            AudioSettings = audioVM ?? throw new ArgumentNullException(nameof(audioVM));
            CaptionsSettings = captionVM ?? throw new ArgumentNullException(nameof(captionVM));

            Type = ExporterFileType.MP4;
            DisplayName = Resources.IDS_Exporter_Dialog_FileType_MP4;
            FileExtension = ".mp4";
            FormatAutomationId = NeverTranslateClass.NeverTranslate("t-FormatMP4");

            // Captions are not listed here; Initialize decides that from the project.
            FileTypeSettings.Add(DimensionSetting);
            FileTypeSettings.Add(VideoSettings);
            FileTypeSettings.Add(AudioSettings);
        }
        
        /// <inheritdoc />
        public override void Initialize(System.ComponentModel.PropertyChangedEventHandler setting_PropertyChanged)
        {
            // The captions entry has to be added before base.Initialize so the loop there
            // subscribes it as well.
            if (_productionProjectProvider.HasCaptions())
            {
                FileTypeSettings.Add(CaptionsSettings);
            }
            base.Initialize(setting_PropertyChanged);
        }

        public override ProductionResult Produce(string tempOutputFile)
        {
            var mp4Settings = CreateMP4ExporterSettings();
            // CaptionsSettings exists even when not listed in FileTypeSettings, so its
            // ShouldRenderCaptions is always readable here.
            return _productionService.ProduceMP4FromExporter(tempOutputFile, CaptionsSettings.CaptionsData.ShouldRenderCaptions, mp4Settings);
        }

        /// <summary>
        /// Values are copied without range checks, so the view models must hold valid data before
        /// Produce is called.
        /// </summary>
        private MP4ExporterSettings CreateMP4ExporterSettings()
        {
            var MP4ExporterSettings = new MP4ExporterSettings();
            MP4ExporterSettings.SetOutputWidth(DimensionSetting.DimensionData.Width);
            MP4ExporterSettings.SetOutputHeight(DimensionSetting.DimensionData.Height);
            MP4ExporterSettings.SetAudioBitrate(AudioSettings.AudioData.AudioBitrate.GetBitrateInt());
            // The interval comes from the video view model rather than from the data, so it is
            // computed on each read.
            MP4ExporterSettings.SetKeyframeInterval(VideoSettings.KeyFrameInterval);
            MP4ExporterSettings.SetOutputFrameRate(VideoSettings.MP4EncodingData.FrameRate);
            // The profile is fixed and has no user setting.
            MP4ExporterSettings.SetVideoProfile(MP4VideoProfile.MainProfile);
            MP4ExporterSettings.SetVideoQuality(VideoSettings.MP4EncodingData.VideoQuality);
            MP4ExporterSettings.SetUseGpuEncoding(VideoSettings.MP4EncodingData.UseGpuEncoding);
            return MP4ExporterSettings;
        }

        public override void LoadSettings(System.Collections.Generic.IEnumerable<ExporterSettingsData> typeSettings)
        {
            // Each item is tested against all four data types; unknown types are ignored, and with
            // duplicates the last item of a type is loaded last.
            foreach (ExporterSettingsData data in typeSettings)
            {
                if (data is ExporterDimensionData dimensionData)
                {
                    DimensionSetting.LoadFrom(dimensionData);
                }
                if (data is ExporterMP4EncodingData encodingData)
                {
                    VideoSettings.LoadFrom(encodingData);
                }
                if (data is ExporterAudioData audioData)
                {
                    AudioSettings.LoadFrom(audioData);
                }
                // Captions data is loaded even when captions settings were not listed, so a later
                // Initialize that adds them shows the loaded values.
                if (data is ExporterCaptionsData captionsData)
                {
                    CaptionsSettings.LoadFrom(captionsData);
                }
            }
        }
    }
}
