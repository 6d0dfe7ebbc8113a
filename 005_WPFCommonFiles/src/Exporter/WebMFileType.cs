/*
 * Defines the WebM export format. It holds dimension, encoding, audio and captions view models,
 * turns their values into Luma WebM encoder settings, and asks the production service to render
 * the file. The captions view model is always required, but it is added to the displayed settings
 * only in Initialize, and only when the project has captions. Produce reads its render flag either
 * way. LoadSettings routes saved settings to the matching view model by runtime type.
 */
using System.Collections.Generic;
using System.ComponentModel;
using WPFCommonFiles.Production;
using static NeverTranslateNS.NeverTranslateClass;
using WPFCommonResources = WPFElementsRes.Properties.Resources;

namespace WPFCommonFiles.Exporter
{
    public class WebMFileType : FileTypeItem
    {
        private readonly IProductionService _productionService;
        private readonly IProductionProjectProvider _productionProjectProvider;

        public ExporterDimensionSettingsViewModel DimensionSetting { get; }

        public ExporterWebMEncodingSettingsViewModel VideoSettings { get; }

        public ExporterAudioSettingsViewModel AudioSettings { get; }

        public ExporterCaptionsSettingsViewModel CaptionsSettings { get; }

        public WebMFileType(
            ExporterDimensionSettingsViewModel dimensionVM,
            ExporterWebMEncodingSettingsViewModel encodingVM,
            ExporterAudioSettingsViewModel audioVM,
            ExporterCaptionsSettingsViewModel captionVM,
            IProductionService productionService,
            IProductionProjectProvider ProductionProjectProvider)
        {
            // Every dependency and view model is null-checked, so a missing argument throws
            // ArgumentNullException before any setting is registered.
            _productionService = productionService ?? throw new System.ArgumentNullException(nameof(productionService));
            _productionProjectProvider = ProductionProjectProvider ?? throw new System.ArgumentNullException(nameof(ProductionProjectProvider));

            DimensionSetting = dimensionVM ?? throw new System.ArgumentNullException(nameof(dimensionVM));
            VideoSettings = encodingVM ?? throw new System.ArgumentNullException(nameof(encodingVM));
            AudioSettings = audioVM ?? throw new System.ArgumentNullException(nameof(audioVM));
            CaptionsSettings = captionVM ?? throw new System.ArgumentNullException(nameof(captionVM));

            Type = ExporterFileType.WebM;
            DisplayName = WPFCommonResources.IDS_Exporter_Dialog_FileType_WebM;
            FileExtension = ".webm";
            FormatAutomationId = NeverTranslate("t-FormatWebM");

            // Captions are left out here. Initialize appends them after these three, so when
            // present they are listed last.
            FileTypeSettings.Add(DimensionSetting);
            FileTypeSettings.Add(VideoSettings);
            FileTypeSettings.Add(AudioSettings);
        }

        /// <summary>
        /// Captions are added before base.Initialize is called, so the list it receives already
        /// includes them.
        /// </summary>
        public override void Initialize(PropertyChangedEventHandler setting_PropertyChanged)
        {
            if (_productionProjectProvider.HasCaptions())
            {
                FileTypeSettings.Add(CaptionsSettings);
            }
            base.Initialize(setting_PropertyChanged);
        }

        public override ProductionResult Produce(string tempOutputFile)
        {
            ObsaDex.Luma.WebmExporterSettings webmES = CreateWebMExporterSettings();

            // Captions are burned in only when ShouldRenderCaptions is true. This flag is read
            // even when the captions panel was never added because the project has no captions.
            return _productionService.ProduceWebmFromExporter(
                tempOutputFile,
                CaptionsSettings.CaptionsData.ShouldRenderCaptions,
                webmES);
        }

        /// <summary>
        /// Unlike the MP4 format, no video profile or GPU option is set here. Instead, the
        /// transparent-background choice controls whether the canvas is exported as transparent.
        /// </summary>
        private ObsaDex.Luma.WebmExporterSettings CreateWebMExporterSettings()
        {
            var webmES = new ObsaDex.Luma.WebmExporterSettings();
            webmES.SetOutputWidth(DimensionSetting.DimensionData.Width);
            webmES.SetOutputHeight(DimensionSetting.DimensionData.Height);
            webmES.SetAudioBitrate(AudioSettings.AudioData.AudioBitrate.GetBitrateInt());
            webmES.SetKeyframeInterval(VideoSettings.KeyFrameInterval);
            // The frame rate is passed to its setter without the float cast that the MP4 format
            // applies.
            webmES.SetOutputFrameRate(VideoSettings.WebMEncodingData.FrameRate);
            webmES.SetVideoQuality(VideoSettings.WebMEncodingData.VideoQuality);
            webmES.SetExportWithTransparentCanvas(VideoSettings.WebMEncodingData.TransparentBackground);

            return webmES;
        }

        /// <summary>
        /// Entries of other types are skipped. Dimensions are loaded without applying limits again,
        /// unlike in the MP4 format.
        /// </summary>
        public override void LoadSettings(IEnumerable<ExporterSettingsData> typeSettings)
        {
            foreach (var setting in typeSettings)
            {
                if (setting is ExporterDimensionData dimensionData)
                {
                    DimensionSetting.LoadFrom(dimensionData);
                }
                else if (setting is ExporterWebMEncodingData webmEncodingData)
                {
                    VideoSettings.LoadFrom(webmEncodingData);
                }
                else if (setting is ExporterAudioData audioData)
                {
                    AudioSettings.LoadFrom(audioData);
                }
                else if (setting is ExporterCaptionsData captionsData)
                {
                    CaptionsSettings.LoadFrom(captionsData);
                }
            }
        }
    }
}
