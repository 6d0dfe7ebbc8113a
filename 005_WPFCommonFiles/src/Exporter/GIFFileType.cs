/*
 * Describes the GIF export format: its dimension and GIF encoding settings, and captions settings
 * that are shown only when the captions gate reports captions. Produce turns the current dimension
 * and encoding values into a GIFExporterSettings and hands it, with the captions render flag, to
 * the production service. LoadSettings routes saved settings data to the matching view model by
 * its runtime type. Dimensions are not forced to even numbers for this format.
 */
using System;
using InteropDependencies.Captions;
using WPFCommonFiles.Interfaces;
using NeverTranslateNS;
using ObsaDex.Luma;
using WPFCommonFiles.Production;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter
{
    public class GIFFileType : FileTypeItem
    {
        private readonly IProductionService _productionService;
        private readonly ICaptionsGate _captionsGate;

        public ExporterDimensionSettingsViewModel DimensionSetting { get; }
        public ExporterGIFEncodingSettingsViewModel EncodingSettings { get; }
        public ExporterCaptionsSettingsViewModel CaptionsSettings { get; }

        public GIFFileType(ExporterDimensionSettingsViewModel dimensionVM,
                            ExporterGIFEncodingSettingsViewModel encodingVM,
                            ExporterCaptionsSettingsViewModel captionVM,
                            IProductionService productionService, ICaptionsGate captionsGate)
        {
            // Every dependency is null-checked here, so later members can use them without checks.
            _productionService = productionService ?? throw new ArgumentNullException(nameof(productionService));
            _captionsGate = captionsGate ?? throw new ArgumentNullException(nameof(captionsGate));

            Type = ExporterFileType.GIF;
            DisplayName = Resources.IDS_Exporter_Dialog_FileType_GIF;
            FileExtension = ".gif";
            FormatAutomationId = NeverTranslateClass.NeverTranslate("t-FormatGIF");

            DimensionSetting = dimensionVM ?? throw new ArgumentNullException(nameof(dimensionVM));
            EncodingSettings = encodingVM ?? throw new ArgumentNullException(nameof(encodingVM));
            CaptionsSettings = captionVM ?? throw new ArgumentNullException(nameof(captionVM));

            // Captions are left out here and added conditionally in Initialize.
            FileTypeSettings.Add(DimensionSetting);
            FileTypeSettings.Add(EncodingSettings);

            // Allows odd widths and heights for GIF output.
            DimensionSetting.DimensionData.EnforceEvenNumberedDimensions = false;
        }

        public override void Initialize(System.ComponentModel.PropertyChangedEventHandler setting_PropertyChanged)
        {
            // The check runs at initialization, so captions settings are listed only when captions
            // exist then; the captions entry must be added before base.Initialize so it is
            // subscribed too.
            if (_captionsGate.HasCaptions())
            {
                FileTypeSettings.Add(CaptionsSettings);
            }
            base.Initialize(setting_PropertyChanged);
        }

        public override ProductionResult Produce(string tempOutputFile)
        {
            var gifSettings = CreateGIFExporterSettings();
            // CaptionsSettings is read even when it was not added to FileTypeSettings; the
            // constructor's null check keeps it non-null, and its ShouldRenderCaptions decides
            // whether captions are drawn.
            return _productionService.ProduceGIFFromExporter(tempOutputFile, CaptionsSettings.CaptionsData.ShouldRenderCaptions, gifSettings);
        }

        /// <summary>
        /// Copies width, height, loop count and frame rate straight from the view models, without
        /// checking them.
        /// </summary>
        private GIFExporterSettings CreateGIFExporterSettings()
        {
            var GIFExporterSettings = new GIFExporterSettings();
            GIFExporterSettings.SetOutputWidth(DimensionSetting.DimensionData.Width);
            GIFExporterSettings.SetOutputHeight(DimensionSetting.DimensionData.Height);
            GIFExporterSettings.SetLoopCount(EncodingSettings.GIFEncodingData.Loop.LoopCount);
            GIFExporterSettings.SetOutputFrameRate(EncodingSettings.GIFEncodingData.FrameRate);
            return GIFExporterSettings;
        }

        public override void LoadSettings(System.Collections.Generic.IEnumerable<ExporterSettingsData> typeSettings)
        {
            // Each item is tested against every known data type; items of other types are ignored,
            // and with duplicates of one type each is loaded in turn, so the last one is loaded
            // last.
            foreach (ExporterSettingsData data in typeSettings)
            {
                if (data is ExporterDimensionData dimensionData)
                {
                    // Reset ahead of each dimension load so GIF dimension data starts from the
                    // same odd-allowed state the constructor sets.
                    DimensionSetting.DimensionData.EnforceEvenNumberedDimensions = false;
                    DimensionSetting.LoadFrom(dimensionData);
                }
                if (data is ExporterGIFEncodingData encodingData)
                {
                    EncodingSettings.LoadFrom(encodingData);
                }
                if (data is ExporterCaptionsData captionsData)
                {
                    CaptionsSettings.LoadFrom(captionsData);
                }
            }
        }
    }
}
