/*
 * Finishes a recording once its destination is known. SaveRecording moves the temp trec file to
 * the chosen path, then removes the temp folder and clears the crash-recovery marker so the next
 * start offers no recovery. Launching the editor or the bridge is handed straight to
 * IEditorLauncher.
 */
using System;
using CamtasiaRecorder.SendToEditor;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;

namespace CamtasiaRecorder.FileManager
{
    public class PostRecordingHandler : IPostRecordingHandler
    {
        #region Fields

        readonly IFile _file;
        readonly ILongPaths _longPaths;
        readonly ICrashRecoveryState _crashRecoveryState;
        readonly IEditorLauncher _editorLauncher;
        readonly ITempTrecFile _tempTrecFile;

        #endregion
        #region Construction/Destruction

        public PostRecordingHandler(IFile file, ILongPaths longPaths, ICrashRecoveryState crashRecoveryState, IEditorLauncher editorLauncher, ITempTrecFile tempTrecFile)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _longPaths = longPaths ?? throw new ArgumentNullException(nameof(longPaths));
            _crashRecoveryState = crashRecoveryState ?? throw new ArgumentNullException(nameof(crashRecoveryState));
            _editorLauncher = editorLauncher ?? throw new ArgumentNullException(nameof(editorLauncher));
            _tempTrecFile = tempTrecFile ?? throw new ArgumentNullException(nameof(tempTrecFile));
        }

        #endregion

        #region IPostRecordingHandler Members

        public void SaveRecording(string source, string destination)
        {
            // An existing destination is deleted first so the move can replace it; saving twice to
            // the same name keeps only the newer file.
            if (_file.Exists(destination))
            {
                _file.Delete(destination);
            }
            // Only the move uses normalized paths; the existence check and the delete use the
            // destination as given.
            _file.Move(_longPaths.NormalizeLongPath(source), _longPaths.NormalizeLongPath(destination));
            // This runs only if the move did not throw, so a failed save leaves the temp recording
            // and its recovery marker in place.
            DeleteTemporaryRecording();
        }

        public void DeleteTemporaryRecording()
        {
            // DeleteTempFolder swallows its own errors, so the recovery marker is always cleared,
            // even when the folder remains.
            _tempTrecFile.DeleteTempFolder();
            _crashRecoveryState.ClearRecoveryLocation();
        }
        
        public void LaunchEditor(string destination)
        {
            _editorLauncher.LaunchEditor(destination);
        }

        public void LaunchBridge(string file)
        {
            _editorLauncher.LaunchBridge(file);
        }

        #endregion
    }
}
