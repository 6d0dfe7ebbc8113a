/*
 * Runs bridge follow-up actions according to which feature opened the bridge, as recorded in the
 * settable InitiatorId. Callers must set InitiatorId before using the other methods, because each
 * method branches on it. StartOver, Cleanup and HandleFailureLoadingMedia do nothing for
 * initiators they do not name. EditInCamtasia either replaces media on the timeline, or adds the
 * media and records an analytics event. For the recorder it also publishes an edited event.
 */
using System;
using InteropDependencies.Bridge;
using SystemInterface.IO;
using System.IO;
using WPFCommonFiles.Recorder;
using WPFCommonFiles.Snagit;
using Prism.Events;
using WPFCommonFiles.Events;
using InteropDependencies;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Bridge
{
    public class BridgeInitiator : IBridgeInitiator
    {
        private readonly IRecorderLauncher _recorderLauncher;
        private readonly ISnagitLauncher _snagitLauncher;
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly IBridgeDialogDisplayer _bridgeDialogDisplayer;
        private readonly IEventAggregator _eventAggregator;
        private readonly IBridgeGate _bridgeGate;
        private readonly IEditorConfig _editorConfig;
        private readonly IBridgeAnalyticsEventTracker _eventTracker;
        public BridgeInitiatorId InitiatorId { get; set; }

        public BridgeInitiator(IRecorderLauncher recorderLauncher, ISnagitLauncher snagitLauncher, IFile file, IDirectory directory, IBridgeDialogDisplayer bridgeDialogDisplayer, IEventAggregator eventAggregator, IEditorConfig editorConfig, IBridgeAnalyticsEventTracker eventTracker, IBridgeGate bridgeGate)
        {
            _recorderLauncher = recorderLauncher ?? throw new ArgumentNullException(nameof(recorderLauncher));
            _snagitLauncher = snagitLauncher ?? throw new ArgumentNullException(nameof(snagitLauncher));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _bridgeDialogDisplayer = bridgeDialogDisplayer ?? throw new ArgumentNullException(nameof(bridgeDialogDisplayer));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
            _eventTracker = eventTracker ?? throw new ArgumentNullException(nameof(eventTracker));
        }

        public void StartOver()
        {
            if (InitiatorId == BridgeInitiatorId.Recorder)
            {
                _recorderLauncher.LaunchRecorderFromEditor(string.Empty);
            }
            else if (InitiatorId == BridgeInitiatorId.Snagit)
            {
                _snagitLauncher.LaunchSnagit();
            }
        }

        public void Cleanup(string mediaFilePath)
        {
            // Recorder and Snagit output is removed as a single file, while Zoom output is removed
            // as its whole directory.
            if(InitiatorId == BridgeInitiatorId.Recorder || InitiatorId == BridgeInitiatorId.Snagit) 
            {
                CleanupRecorderFile(mediaFilePath);
            }
            else if (InitiatorId == BridgeInitiatorId.Zoom)
            {
                CleanupZoomDirectory(mediaFilePath);
            }
        }

        private void CleanupZoomDirectory(string mediaFilePath)
        {
            // Ends the upward step below: GetDirectoryName returns null for a root path, and the
            // blank check stops the recursion there.
            if (string.IsNullOrWhiteSpace(mediaFilePath)) return;
            
            // Only IOException is swallowed; other exceptions, such as
            // UnauthorizedAccessException, reach the caller.
            try
            {
                // A directory path is deleted recursively together with its contents.
                if (_directory.Exists(mediaFilePath))
                {
                    _directory.Delete(mediaFilePath, true);
                }
                else if (_file.Exists(mediaFilePath))
                {
                    // A file path is turned into its parent directory, which is then deleted; for
                    // example, C:\a\rec\m.mp4 removes C:\a\rec and everything in it.
                    var directory = Path.GetDirectoryName(mediaFilePath);
                    CleanupZoomDirectory(directory);
                }
            }
            catch (IOException) { }
        }

        private void CleanupRecorderFile(string mediaFilePath)
        {
            // A missing file is a no-op; an IOException during the delete is ignored.
            if (!_file.Exists(mediaFilePath)) return;

            try
            {
                _file.Delete(mediaFilePath);
            }
            catch (IOException) { }
        }

        public void HandleFailureLoadingMedia(string mediaFilePath)
        {
            // Recorder and Snagit failures report a failed recording, welcome screen failures
            // report an unsupported file type, and other initiators get no dialog.
            if (InitiatorId == BridgeInitiatorId.Recorder || InitiatorId == BridgeInitiatorId.Snagit)
            {
                _bridgeDialogDisplayer.DisplayFailedLoadingRecordingDialog(mediaFilePath);
            }
            else if (InitiatorId == BridgeInitiatorId.WelcomeAndWhatsNew)
            {
                _bridgeDialogDisplayer.DisplayUnsupportedFileTypeDialog(mediaFilePath);
            }
        }

        public void EditInCamtasia(ObjectId mediaId)
        {
            // Timeline-initiated edits replace the existing media in place and skip the add, the
            // analytics call and the event.
            if (InitiatorId == BridgeInitiatorId.Timeline)
            {
                _bridgeGate.ReplaceRevMediaOnTimeline(mediaId);
                return;
            }
            
            // The configured output type decides whether the result is added as media in the
            // project; the same flag is passed to both the gate and analytics.
            bool useMediaInProject = _editorConfig.GeneralConfig.RevOutput == RevOutputType.RevMedia;
            _bridgeGate.AddToTimeline(useMediaInProject);
            _eventTracker.AddToTimeline(useMediaInProject);

            if (InitiatorId == BridgeInitiatorId.Recorder)
            {
                _eventAggregator.GetEvent<RevRecordingEditedInCamtasia>().Publish();
            }
        }
    }
}
