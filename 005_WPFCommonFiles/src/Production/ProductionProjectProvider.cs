/*
 * Supplies the project to be produced, and the facts about it, from one of three sources chosen by
 * ProjectFrom: the bridge, a command-line media file, or the editor timeline. Callers set
 * ProjectFrom, MediaFilePath and SelectionRange first, because almost every method branches on
 * ProjectFrom when it is called. Project() builds a ProjectInternal from the JSON that
 * ProductionProjectJson returns. The other methods answer questions about audio, size, frame rate,
 * unsupported features and thumbnails, or show and hide the parent window through event-aggregator
 * events.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using InteropDependencies;
using InteropDependencies.Analytics;
using InteropDependencies.Bridge;
using InteropDependencies.Captions;
using InteropDependencies.Project;
using InteropDependencies.Production;
using Prism.Events;
using ObsaDex.Luma;
using WPFCommonFiles.Bridge;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFSharedFiles;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Production
{
    public class ProductionProjectProvider : IProductionProjectProvider
    {       
        private readonly IProjectInternalCreator _projectInternalCreator;
        private readonly IEditorInterop _editorInterop;
        private readonly IExporterGate _exporterGate;
        private readonly IErrorLogger _errorLogger;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IBridgeGate _bridgeGate;
        private readonly IEditingDimensionsDlg _editingDimensionsDlg;
        private readonly IProjectInfoGate _projectInfoGate;
        private readonly ICaptionsGate _captionsGate;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IEventAggregator _eventAggregator;
        private readonly IProjectGate _projectGate;

        /// <summary>
        /// Each dependency is required and a null one throws ArgumentNullException at construction,
        /// so no method needs to null-check these fields later.
        /// </summary>
        public ProductionProjectProvider(IProjectInternalCreator projectInternalCreator, IEditorInterop editorInterop, IExporterGate exporterGate, IErrorLogger errorLogger, IReusableDialogWrapper reusableDialogWrapper, IEditingDimensionsDlg editingDimensionsDlg, IProjectInfoGate projectInfoGate, ICaptionsGate captionsGate, IApplicationMainWindowWrapper applicationMainWindowWrapper, IProjectRatesProvider projectRatesProvider, IEventAggregator eventAggregator, IProjectGate projectGate, IBridgeGate bridgeGate)
        {
            _projectInternalCreator = projectInternalCreator ?? throw new ArgumentNullException(nameof(projectInternalCreator));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _exporterGate = exporterGate ?? throw new ArgumentNullException(nameof(exporterGate));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            _editingDimensionsDlg = editingDimensionsDlg ?? throw new ArgumentNullException(nameof(editingDimensionsDlg));
            _projectInfoGate = projectInfoGate ?? throw new ArgumentNullException(nameof(projectInfoGate));
            _captionsGate = captionsGate ?? throw new ArgumentNullException(nameof(captionsGate));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _projectGate = projectGate ?? throw new ArgumentNullException(nameof(projectGate));
        }

        #region IProductionProjectProvider

        /// <summary>
        /// Set by the caller before any other member is used. The editor is the fallback source in
        /// ProductionProjectJson, and bridge and command-line projects skip the feature warnings.
        /// </summary>
        public ProductionProjectFrom ProjectFrom { get; set; }
        public string MediaFilePath { get; set; }
        /// <summary>
        /// A null range means the whole timeline. Otherwise Item1 and Item2 are passed on as range
        /// bounds to the audio check and to the producers' ProductionOptions.
        /// </summary>
        public Tuple<long, long> SelectionRange { get; set; }

        public ExportOrigin ExportOrigin { get; set; }
        public Destination Destination { get; set; }

        public ProjectInternal Project()
        {
            // Any failure while getting the JSON or parsing it is logged and then rethrown as
            // ProjectCreationFailedException, with the original as the inner exception, so callers
            // catch one exception type.
            ProjectInternal projectInternal = null;
            try
            {
                var projectJson = ProductionProjectJson();
                // Offline sources are not forced. The JSON has no file location, so FromJson gives
                // the project an empty directory.
                projectInternal = _projectInternalCreator.FromJson(projectJson, forceOfflineSources: false);
            }
            catch (Exception exception)
            {
                _errorLogger.LogException(exception);
                throw new Exceptions.ProjectCreationFailedException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("Unable to create project for production." + "See inner exception for details."), exception);
            }
            
            return projectInternal;
        }

        public string ProductionProjectJson()
        {
            // Any value other than FromBridge or FromCommandLine, including FromEditor, reads the
            // project from the editor.
            switch (ProjectFrom)
            {
                case ProductionProjectFrom.FromBridge:
                    return _bridgeGate.ProjectJson();
                case ProductionProjectFrom.FromCommandLine:
                    return _exporterGate.GenerateMediaProject(MediaFilePath);
                default:
                    return _editorInterop.GetProjectAsString();
            }
        }
        #endregion

        #region IProductionProjectInfo

        public bool VerifyCanProduceProject()
        {
            // Only the editor source can fail this check. When the timeline cannot be produced, an
            // information dialog is shown and false is returned. Bridge and command-line projects
            // always pass.
            if (ProjectFrom == ProductionProjectFrom.FromEditor && !_editorInterop.CanProduceTimeline())
            {
                _reusableDialogWrapper.ShowModal(WPFElementsRes.Properties.Resources.IDS_Cannot_Produce_Without_Timeline_Media, MessageBoxContentImage.Information);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Bridge projects use the bridge's own size. Every other source uses the current editing
        /// dimensions.
        /// </summary>
        public Size ProjectDimensions() => ProjectFrom == ProductionProjectFrom.FromBridge ? _bridgeGate.GetBridgeDimensions() : _editingDimensionsDlg.GetCurrentDimensions();
        
        /// <summary>
        /// Returns true to go on with the export and false to stop. ShareToPluginAsync returns at
        /// once on false.
        /// </summary>
        public bool WarnForUnsupportedFeatures(ExportRoute route)
        {
            // Media-file exports and bridge or command-line projects are never checked, so they
            // never see the dialog.
            if (route == ExportRoute.MediaFile)
                return true;

            if (ProjectFrom == ProductionProjectFrom.FromBridge || ProjectFrom == ProductionProjectFrom.FromCommandLine)
                return true;

            var supportedFeature = SupportedFeatures.ExportRouteSupportedFeatures[route];

            // A feature counts as unsupported only if the project uses it and the route's entry
            // says it isn't supported. For example, a project with captions on a route without
            // caption support sets only the caption flag.
            var hasUnsupporterMarker = _projectInfoGate.HasMarkers() && !supportedFeature.SupportMarker;
            var hasUnsupporterCaption = _projectInfoGate.HasCaptions() && !supportedFeature.SupportCaption;
            var hasUnsupporterHotspot = _projectInfoGate.HasHotspots() && !supportedFeature.SupportHotspot;
            var hasUnsupporterQuiz = _projectInfoGate.HasQuizzes() && !supportedFeature.SupportQuiz;

            // When no flag is set there is nothing to warn about, so no dialog appears.
            if (!(hasUnsupporterMarker || hasUnsupporterCaption || hasUnsupporterHotspot || hasUnsupporterQuiz))
                return true;

            var unsupportedFeaturesDescription = string.Empty;
            // Lines are added in a fixed order: quiz, captions, table of contents (for markers),
            // hotspots. Each ends with a newline. With markers and quizzes both flagged, the text
            // is the quiz line and then the table-of-contents line.
            unsupportedFeaturesDescription = hasUnsupporterQuiz ? unsupportedFeaturesDescription + WPFElementsRes.Properties.Resources.IDS_Exporter_Warning_Feature_Quiz + Environment.NewLine : unsupportedFeaturesDescription;
            unsupportedFeaturesDescription = hasUnsupporterCaption ? unsupportedFeaturesDescription + WPFElementsRes.Properties.Resources.IDS_Exporter_Warning_Feature_Caption + Environment.NewLine : unsupportedFeaturesDescription;
            unsupportedFeaturesDescription = hasUnsupporterMarker ? unsupportedFeaturesDescription + WPFElementsRes.Properties.Resources.IDS_Exporter_Warning_Feature_Table_Of_Contents + Environment.NewLine : unsupportedFeaturesDescription;
            unsupportedFeaturesDescription = hasUnsupporterHotspot ? unsupportedFeaturesDescription + WPFElementsRes.Properties.Resources.IDS_Exporter_Warning_Feature_Hotspots + Environment.NewLine : unsupportedFeaturesDescription;
            var warningMessage = string.Format(WPFElementsRes.Properties.Resources.IDS_Exporter_Export_Warning_UnsupportedFeatures, unsupportedFeaturesDescription);
            // The result of the Continue/Cancel dialog becomes the return value, so the user's
            // choice decides whether the export goes on.
            return _reusableDialogWrapper.ShowModal(WPFElementsRes.Properties.Resources.IDS_Exporter, warningMessage, WPFElementsRes.Properties.Resources.IDS_Continue, WPFElementsRes.Properties.Resources.IDS_Cancel, MessageBoxContentImage.Warning);

        }

        public bool HasAudio()
        {
            switch (ProjectFrom)
            {
                case ProductionProjectFrom.FromBridge:
                    return _bridgeGate.HasAudio();
                case ProductionProjectFrom.FromCommandLine:
                    // A command-line source builds the whole project through Project() just to
                    // read its audio flag, so a failure here surfaces as
                    // ProjectCreationFailedException.
                    return Project().HasAudio();
                case ProductionProjectFrom.FromEditor:
                    // With a selection, only audio between Item1 and Item2 counts. Without one,
                    // the whole project is checked.
                    return SelectionRange == null 
                        ? _projectInfoGate.HasAudio() 
                        : _projectInfoGate.HasAudioInRange(SelectionRange.Item1, SelectionRange.Item2);
                // Any other source is assumed to have audio.
                default:
                    return true;
            }

        }

        /// <summary>
        /// Captions are reported only for editor projects. Bridge and command-line projects always
        /// give false.
        /// </summary>
        public bool HasCaptions() => ProjectFrom == ProductionProjectFrom.FromEditor && _captionsGate.HasCaptions();

        /// <summary>
        /// Only the editor has a configured rate. Every other source reports a fixed 30.
        /// </summary>
        public int ProjectFrameRate() =>  ProjectFrom == ProductionProjectFrom.FromEditor ? _projectRatesProvider.FrameRate : 30;
        

        /// <summary>
        /// For the bridge the window comes from GetWindow&lt;RevWindow&gt;(). The "as" cast gives
        /// null if that result is not a Window. Other sources use the main window.
        /// </summary>
        public Window ProductionParentWindow() => ProjectFrom == ProductionProjectFrom.FromBridge 
            ? _applicationMainWindowWrapper.GetWindow<RevWindow>() as Window 
            : _applicationMainWindowWrapper.Window; 


        public void ShowProductionParentWindow()
        {
            // Bridge projects publish ShowBridgeEvent. Every other source publishes
            // ShowEditorEvent with true, which HideProductionParentWindow undoes with false.
            if (ProjectFrom == ProductionProjectFrom.FromBridge)
                _eventAggregator.GetEvent<ShowBridgeEvent>().Publish();
            else
                _eventAggregator.GetEvent<ShowEditorEvent>()?.Publish(true);
        }
        public void HideProductionParentWindow()
        {
            // The bridge window is never hidden. Only the editor window is hidden, by publishing
            // ShowEditorEvent with false.
            if (ProjectFrom == ProductionProjectFrom.FromBridge)
                return;

            _eventAggregator.GetEvent<ShowEditorEvent>().Publish(false);
        }

        public BitmapSource ProjectThumbnail(Size size)
        {
            switch (ProjectFrom)
            {
                case ProductionProjectFrom.FromEditor:
                    // The last flag is true when a selection range is set, so the editor frame
                    // reflects a selection-based production.
                    return _projectGate.GetProjectFrame(size.Width, size.Height, SelectionRange != null);
                case ProductionProjectFrom.FromBridge:
                    return _bridgeGate.GetProjectFrame(size.Width, size.Height);
                // Command-line and any other sources have no thumbnail and return null.
                default:
                    return null;
            }
        }
        #endregion
    }
}
