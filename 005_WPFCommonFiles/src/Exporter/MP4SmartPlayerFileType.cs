/*
 * Defines the MP4-with-SmartPlayer export format: it owns dimension, encoding, audio and
 * SmartPlayer settings view models, registers them for display, and turns their current values
 * into Luma encoder settings and SmartPlayer options. StartProduction hands the selection range
 * and project JSON to the post-production gate, and Produce renders the MP4 to a temporary path
 * through the production service. PostProduction records the temporary and final paths in fields,
 * builds the SmartPlayer options from them and passes those to the gate. When SCORM is selected,
 * it then zips the output folder on a background worker. Width and height changes are forwarded to
 * the SmartPlayer settings so the embed size follows the export size.
 */
using InteropDependencies.Production;
using Prism.Commands;
using SharedManagedTypes.Zip;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Exporter.SmartPlayer;
using WPFCommonFiles.Exporter.Watermark;
using WPFCommonFiles.Production;
using WPFCommonFiles.Production.Exceptions;
using WPFCommonFiles.Workers;
using static NeverTranslateNS.NeverTranslateClass;
using WPFCommonResources = WPFElementsRes.Properties.Resources;

namespace WPFCommonFiles.Exporter
{
    public class MP4SmartPlayerFileType : FileTypeItem
    {
        private readonly IProductionService _productionService;
        private readonly IPostProductionGate _postProductionGate;
        private readonly IFileZipper _fileZipper;
        private readonly IProgressAsynchronousWorkerFactory _progressAsynchronousWorkerFactory;
        private readonly IProductionProjectProvider _productionProjectProvider;

        // These variables are set in the PostProduction method
        private string _mp4TempFullPath;
        /// <summary>
        /// Both paths stay null until PostProduction runs. ZipOutputFilesForScorm derives the zip
        /// file name and the folder to archive from this final path, so it depends on that
        /// assignment having happened first.
        /// </summary>
        private string _mp4FinalFullPath;

        public ExporterDimensionSettingsViewModel DimensionSetting { get; }

        public ExporterMP4EncodingSettingsViewModel VideoSettings { get; }

        public ExporterAudioSettingsViewModel AudioSettings { get; }

        public ExporterSmartPlayerSettingsViewModel SmartPlayerSettings { get; }

        /// <summary>
        /// Every dependency and view model is null-checked, so a missing argument throws
        /// ArgumentNullException before any setting is registered or any event is subscribed.
        /// </summary>
        public MP4SmartPlayerFileType(
            ExporterDimensionSettingsViewModel dimensionVM,
            ExporterMP4EncodingSettingsViewModel encodingVM,
            ExporterAudioSettingsViewModel audioVM,
            ExporterSmartPlayerSettingsViewModel smartPlayerVM,
            IProductionService productionService,
            IPostProductionGate postProductionGate,
            IFileZipper fileZipper,
            IProductionProjectProvider ProductionProjectProvider,
            IProgressAsynchronousWorkerFactory progressAsynchronousWorkerFactory)
        {
            _productionService = productionService ?? throw new ArgumentNullException(nameof(productionService));
            _postProductionGate = postProductionGate ?? throw new ArgumentNullException(nameof(postProductionGate));
            _fileZipper = fileZipper ?? throw new ArgumentNullException(nameof(fileZipper));
            _progressAsynchronousWorkerFactory = progressAsynchronousWorkerFactory ?? throw new ArgumentNullException(nameof(progressAsynchronousWorkerFactory));
            _productionProjectProvider = ProductionProjectProvider ?? throw new ArgumentNullException(nameof(ProductionProjectProvider));


            Type = ExporterFileType.MP4SmartPlayer;
            DisplayName = WPFCommonResources.IDS_Exporter_Dialog_FileType_MP4SmartPlayer;
            FileExtension = ".mp4";
            FormatAutomationId = NeverTranslate("t-FormatMP4WithSmartPlayer");

            DimensionSetting = dimensionVM ?? throw new ArgumentNullException(nameof(dimensionVM));
            VideoSettings = encodingVM ?? throw new ArgumentNullException(nameof(encodingVM));
            AudioSettings = audioVM ?? throw new ArgumentNullException(nameof(audioVM));
            SmartPlayerSettings = smartPlayerVM ?? throw new ArgumentNullException(nameof(smartPlayerVM));

            // Keeps the SmartPlayer embed size in step with width and height changes made in the
            // dimension panel.
            DimensionSetting.DimensionData.VideoDimensionChanged += OnVideoDimensionChanged;
            // Limits this format to 640–4096 pixels wide and 480–4096 pixels high. LoadSettings
            // applies the same limits again after saved dimensions are loaded.
            DimensionSetting.UpdateDimensionsLimits(minWidth: 640, maxWidth: 4096, minHeight: 480, maxHeight: 4096);

            // Add All settings. When new settings are implemented just add them into FileTypeSettings list.
            // The order of adding these settings affects how they're displayed in the Producer Page's Settings panel.
            FileTypeSettings.Add(DimensionSetting);
            // Settings are added in a fixed order: dimensions, video, audio, then SmartPlayer.
            FileTypeSettings.Add(VideoSettings);
            FileTypeSettings.Add(AudioSettings);
            FileTypeSettings.Add(SmartPlayerSettings);
        }

        /// <summary>
        /// Hard captions are burned into the video only when captions are enabled and the selected
        /// style is BurnedCaptions; any other style leaves the MP4 without burned-in captions.
        /// </summary>
        public override ProductionResult Produce(string tempOutputFile)
        {
            // Encoder settings are rebuilt from the current view model values on every call, so
            // edits made after an earlier run are picked up.
            var mp4ExporterSettings = CreateMP4ExporterSettings();
            return _productionService.ProduceMP4FromExporter(
                tempOutputFile,
                SmartPlayerSettings.SmartPlayerOptionsData.EnableCaptions && SmartPlayerSettings.SmartPlayerOptionsData.SelectedCaptionStyle.CaptionStyle == SmartPlayerCaptionType.BurnedCaptions,
                mp4ExporterSettings);
        }

        public override void PostProduction(string tempOutputFile, string outputFilePath)
        {
            // The paths must be stored before GetSmartPlayerOptionsFromUI runs, because it copies
            // these two fields into the options object.
            _mp4TempFullPath = tempOutputFile;
            _mp4FinalFullPath = outputFilePath;
            var smartPlayerOptions = GetSmartPlayerOptionsFromUI();

            // The gate receives the complete options, including the SCORM and player option data
            // merged in GetSmartPlayerOptionsFromUI.
            _postProductionGate.PostProduction(smartPlayerOptions);

            // This must occur after the Luma framework creates the files
            if (SmartPlayerSettings.SmartPlayerData.IsUseScorm)
                ZipOutputFilesForScorm();
        }

        /// <summary>
        /// e.Width and e.Height hold the new export size, for example 1280 by 720, and are passed
        /// on unchanged.
        /// </summary>
        private void OnVideoDimensionChanged(object sender, VideoDimensionChangedArgs e)
        {
            SmartPlayerSettings.UpdateEmbedSizeAfterChangingExportDimensions(e.Width, e.Height);
        }

        private void ZipOutputFilesForScorm()
        {
            var worker = _progressAsynchronousWorkerFactory.Create();
            // ExceptionDispatchInfo rethrows the worker's original exception object with its
            // original stack trace, rather than wrapping it in a new exception.
            worker.WorkFailed += (sender, eventArgs) =>
            {
                // This will rethrow the exception with the same formatting for display
                ExceptionDispatchInfo.Capture(eventArgs.Exception).Throw();
            };

            // For a final path such as C:\Out\demo.mp4 this gives C:\Out\demo.zip, written next to
            // the MP4.
            string zipFilePath = System.IO.Path.ChangeExtension(_mp4FinalFullPath, NeverTranslate(".zip"));

            // The archive covers the whole directory that contains the final MP4, not only the
            // files from this export. Zip progress is reported through the worker's Progress.
            async Task func() =>
                await _fileZipper.CreateFromDirectoryAsync(
                    new SystemWrapper.IO.DirectoryInfoWrap(System.IO.Path.GetDirectoryName(_mp4FinalFullPath)),
                    zipFilePath,
                    worker.Progress);

            // The work item is queued with the zipping caption before the worker is started on the
            // next line.
            worker.AddWork(func, WPFCommonResources.IDS_Exporter_Zipping_SmartPlayer_Files);
            worker.DoWorkAsync(WPFCommonResources.IDS_Exporter, true, true, false);
        }

        /// <summary>
        /// Copies the UI values onto a new Luma MP4 settings object. The video profile is always
        /// High, and the frame rate is cast to float for its setter.
        /// </summary>
        private ObsaDex.Luma.MP4ExporterSettings CreateMP4ExporterSettings()
        {
            var mp4ES = new ObsaDex.Luma.MP4ExporterSettings();
            mp4ES.SetOutputWidth(DimensionSetting.DimensionData.Width);
            mp4ES.SetOutputHeight(DimensionSetting.DimensionData.Height);
            mp4ES.SetAudioBitrate(AudioSettings.AudioData.AudioBitrate.GetBitrateInt());
            mp4ES.SetKeyframeInterval(VideoSettings.KeyFrameInterval);
            mp4ES.SetOutputFrameRate((float)VideoSettings.MP4EncodingData.FrameRate);
            mp4ES.SetVideoProfile(ObsaDex.Luma.MP4VideoProfile.HighProfile);
            mp4ES.SetVideoQuality(VideoSettings.MP4EncodingData.VideoQuality);
            mp4ES.SetUseGpuEncoding(VideoSettings.MP4EncodingData.UseGpuEncoding);

            return mp4ES;
        }

        private SmartPlayerOptions GetSmartPlayerOptionsFromUI()
        {
            var smartPlayerOptions = new SmartPlayerOptions
            {
                MP4TempFullPath = _mp4TempFullPath,
                MP4FinalFullPath = _mp4FinalFullPath,
                VideoWidth = DimensionSetting.DimensionData.Width,
                VideoHeight = DimensionSetting.DimensionData.Height,
                VideoFrameRate = VideoSettings.MP4EncodingData.FrameRate,
                UseScorm = SmartPlayerSettings.SmartPlayerData.IsUseScorm,
            };

            // When hosted SmartPlayer features are not shown, SmartPlayer files are always
            // exported. Otherwise the stored IsExportSmartPlayerFiles value decides.
            smartPlayerOptions.IsExportSmartPlayerFiles =
                SmartPlayerSettings.ShouldShowHostedSmartPlayerFeatures
                    ? SmartPlayerSettings.SmartPlayerData.IsExportSmartPlayerFiles
                    : true;

            // SCORM data is applied first and the player option data second; both update the same
            // options object built above.
            smartPlayerOptions.UpdateFromScormData(SmartPlayerSettings.ScormData);
            smartPlayerOptions.UpdateFromSmartPlayerOptionsData(SmartPlayerSettings.SmartPlayerOptionsData);

            return smartPlayerOptions;
        }

        public override void StartProduction()
        {
            try
            {
                // Any exception, whether from reading the selection range, building the project
                // JSON or the gate call itself, is wrapped in ProjectCreationFailedException, with
                // the original kept as the inner exception.
                _postProductionGate.StartProduction(_productionProjectProvider.SelectionRange, _productionProjectProvider.ProductionProjectJson());
            }
            catch (Exception ex)
            {
                throw new ProjectCreationFailedException(NeverTranslate("Unable to create project for export. See inner exception for details."), ex);
            }
        }

        /// <summary>
        /// Each saved setting is routed by its runtime type to the matching view model. Entries of
        /// any other type are skipped without error.
        /// </summary>
        public override void LoadSettings(IEnumerable<ExporterSettingsData> typeSettings)
        {
            foreach (var setting in typeSettings)
            {
                if (setting is ExporterDimensionData dimensionData)
                {
                    DimensionSetting.LoadFrom(dimensionData);
                    // Applies the same dimension limits as the constructor again, after the saved
                    // dimensions have been loaded.
                    DimensionSetting.UpdateDimensionsLimits(minWidth: 640, maxWidth: 4096, minHeight: 480, maxHeight: 4096);
                }
                else if (setting is ExporterMP4EncodingData mp4EncodingData)
                {
                    VideoSettings.LoadFrom(mp4EncodingData);
                }
                else if (setting is ExporterAudioData audioData)
                {
                    AudioSettings.LoadFrom(audioData);
                }
                else if (setting is ExporterSmartPlayerData smartPlayerData)
                {
                    // SmartPlayer data, player options and SCORM data all go into the one
                    // SmartPlayer settings view model, through separate LoadFrom overloads.
                    SmartPlayerSettings.LoadFrom(smartPlayerData);
                }
                else if (setting is ExporterSmartPlayerOptionsData smartPlayerOptionsData)
                {
                    SmartPlayerSettings.LoadFrom(smartPlayerOptionsData);
                }
                else if (setting is Exporter.SCORM.SCORMData scormData)
                {
                    SmartPlayerSettings.LoadFrom(scormData);
                }
            }
        }
    }
}
