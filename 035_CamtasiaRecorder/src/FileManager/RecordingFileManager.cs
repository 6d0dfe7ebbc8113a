/*
 * Finishes a recording by moving it to its destination, replacing any file already there, then
 * deleting the temporary folder, clearing the crash-recovery location, and opening the saved file
 * in the editor. The constructor requires all four collaborators to be non-null.
 * DeleteTemporaryRecording also runs on its own, with no move and no editor launch.
 */
using System;
using SystemInterface.IO;

namespace CamtasiaRecorder.FileManager
{
    public class RecordingFileManager : IRecordingFileManager
    {
        private readonly IFile _file;
        private readonly ICrashRecoveryState _crashRecoveryState;
        private readonly IEditorLauncher _editorLauncher;
        private readonly ITempTrecFile _tempTrecFile;

        public RecordingFileManager(IFile file, ICrashRecoveryState crashRecoveryState, IEditorLauncher editorLauncher, ITempTrecFile tempTrecFile)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _crashRecoveryState = crashRecoveryState ?? throw new ArgumentNullException(nameof(crashRecoveryState));
            _editorLauncher = editorLauncher ?? throw new ArgumentNullException(nameof(editorLauncher));
            _tempTrecFile = tempTrecFile ?? throw new ArgumentNullException(nameof(tempTrecFile));
        }

        public void SaveRecording(string source, string destination)
        {
            // Deleting an existing destination first lets the move replace that file.
            if (_file.Exists(destination))
            {
                _file.Delete(destination);
            }
            _file.Move(source, destination);

            DeleteTemporaryRecording();

            // The editor gets the destination path, because after the move the file no longer sits
            // at the source.
            _editorLauncher.LaunchEditor(destination);
        }

        public void DeleteTemporaryRecording()
        {
            _tempTrecFile.DeleteTempFolder();
            _crashRecoveryState.ClearRecoveryLocation();
        }
    }
}
