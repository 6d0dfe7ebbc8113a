/*
 * Describes the MP4 web-viewer export option. It sets its type, localized display name and ".mp4"
 * extension, builds dimension, video, audio and web-viewer settings view models, and adds them in
 * that order to the inherited settings list. Produce copies the dimension, audio and video choices
 * into an MP4ExporterSettings object and hands it, with the temporary output path, to the
 * production service.
 */
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;
using NeverTranslateNS;
using System;
using ObsaDex.Luma;
using WPFCommonFiles.Production;
using WPFCommonFiles.ProjectEditRate;

namespace WPFCommonFiles.Exporter
{
    public class MP4WebViewerFileType : FileTypeItem
    {
        private readonly IEditingDimensionsDlg _editingDimensionsGate;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly IProductionService _productionService;

        public ExporterDimensionSettingsViewModel DimensionSetting { get; }
        public ExporterMP4EncodingSettingsViewModel VideoSettings { get; }
        public ExporterAudioSettingsViewModel AudioSettings { get; }
        public ExporterWebViewerSettingsViewModel WebViewerSettingsViewModel { get; }

        public MP4WebViewerFileType(IEditingDimensionsDlg editingDimensionsGate,
            IProductionService productionService,
            IProjectRatesProvider projectRatesProvider)
        {
            // Every dependency is required; a null one throws before any settings object is built.
            _editingDimensionsGate = editingDimensionsGate ?? throw new ArgumentNullException(nameof(editingDimensionsGate));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            _productionService = productionService ?? throw new ArgumentNullException(nameof(productionService));

            Type = ExporterFileType.MP4WebViewer;
            DisplayName = WPFElementsRes.Properties.Resources.IDS_Exporter_Dialog_FileType_MP4WebViewer;
            FileExtension = ".mp4".NeverTranslate();

            DimensionSetting = new ExporterDimensionSettingsViewModel(_editingDimensionsGate);
            VideoSettings = new ExporterMP4EncodingSettingsViewModel(_projectRatesProvider);
            AudioSettings = new ExporterAudioSettingsViewModel();
            WebViewerSettingsViewModel = new ExporterWebViewerSettingsViewModel();

            // The order of these adds is the order the settings appear in FileTypeSettings.
            FileTypeSettings.Add(DimensionSetting);
            FileTypeSettings.Add(VideoSettings);
            FileTypeSettings.Add(AudioSettings);
            FileTypeSettings.Add(WebViewerSettingsViewModel);
        }

        public override ProductionResult Produce(string tempOutputFile)
        {
            var settings = CreateMP4ExporterSettings();
            // The settings are rebuilt on every call, so the view models' values at the moment of
            // producing are the ones used.
            return _productionService.ProduceMP4FromExporter(tempOutputFile, false, settings);
        }

        private MP4ExporterSettings CreateMP4ExporterSettings()
        {
            var settings = new MP4ExporterSettings();
            settings.SetOutputWidth(DimensionSetting.Width);
            settings.SetOutputHeight(DimensionSetting.Height);
            settings.SetAudioBitrateAverage(AudioSettings.AudioBitrate.AudioBitrate);
            settings.SetKeyframeInterval(VideoSettings.KeyFrameInterval);
            // The frame rate is cast to float before it is passed on, and the video profile is
            // fixed to High instead of coming from the view models.
            settings.SetOutputFrameRate((float)VideoSettings.FrameRate);
            settings.SetVideoProfile(MP4VideoProfile.High);
            settings.SetVideoQuality(VideoSettings.VideoQuality);
            return settings;
        }
    }
}
