/*
 * Walks the user through crash recovery when one is pending. First it asks whether to recover,
 * delete or ignore. It then rebuilds the recording through ICrashRecovery and asks where to save
 * the rebuilt file. The recovery loop and the save loop each stop after ten passes, so a user who
 * keeps failing or cancelling cannot loop forever.
 */
using System;
using CamtasiaRecorder.Dialogs;
using SystemInterface.IO;

namespace CamtasiaRecorder.FileManager
{
	public class CrashRecoveryManager
	{
        readonly ICrashRecovery _crashRecovery;
        readonly IRecorderDialogDisplayer _dialogDisplayer;
        readonly IFile _file;

        public CrashRecoveryManager(ICrashRecovery crashRecovery, IRecorderDialogDisplayer dialogDisplayer, IFile file)
        {
            _crashRecovery = crashRecovery ?? throw new ArgumentNullException(nameof(crashRecovery));
            _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        /// <summary>
        /// On failure the error is shown to the user and false is returned, so the save loop in
        /// Recover offers the Save As dialog again.
        /// </summary>
        bool MoveWithReplace(string sourceFile, string destFile)
        {
            try
            {
                //the file move will fail if the file already exists, so we delete if it already exists.
                if (_file.Exists(destFile))
                {
                    _file.Delete(destFile);
                }
                _file.Move(sourceFile, destFile);
                return true;
            }
            catch(Exception ex)
            {
                _dialogDisplayer.ShowRecoveredFileSaveError(sourceFile, destFile, ex.Message);
                return false;
            }
        }

        public  void Recover()
        {
            if(!_crashRecovery.IsRecoveryNeeded())
            {
                return;
            }
            
            var recovered = false;
            for (int loopCount = 0; loopCount < 10 && !recovered; loopCount ++)
            {
                // Only the first pass uses the plain recovery prompt. Later passes are reached
                // only after Recover threw, so they use the failure prompt.
                var choice = loopCount == 0 ? _dialogDisplayer.PromptForRecovery() : _dialogDisplayer.PromptAfterRecoveryFailed();

                if (choice == RecoveryChoice.Delete)
                {
                    _crashRecovery.DeleteTempRecordingDirectory();
                    return;
                }
                if (choice == RecoveryChoice.Ignore)
                {
                    return;
                }

                string fileName;
                try
                {
                    // A RecoveryFailedException skips the save loop and starts the next pass. Any
                    // other exception leaves this method.
                    fileName = _crashRecovery.Recover();
                    recovered = true;
                }
                catch (RecoveryFailedException)
                {
                    continue;
                }

                var saved = false;
                // This loop ends when the file is moved or the user agrees to delete. After ten
                // unconfirmed cancels the temp folder and its registry entry stay in place, so
                // recovery is offered again on the next start.
                for (int saveLoopCount = 0; saveLoopCount < 10 && !saved; saveLoopCount ++)
                {
                    var sfd = _dialogDisplayer.ShowRecoveredFileSaveAsDialog();
                    if (sfd.Result)
                    {
                        // The temp folder is deleted only after a successful move, because the
                        // recovered file lives inside it.
                        if (MoveWithReplace(fileName, sfd.FileName))
                        {
                            _crashRecovery.DeleteTempRecordingDirectory();
                            saved = true;
                        }
                    }
                    else
                    {
                        var cancelChoice = _dialogDisplayer.ConfirmDeleteAfterSaveIsCancelled();
                        if (cancelChoice == DeleteConfirmChoice.Delete)
                        {
                            _crashRecovery.DeleteTempRecordingDirectory();
                            saved = true;
                        }
                    }
                }
            }
            
        }
	}
}
