/*
 * Keeps the temp folder of the recording in progress in the current user's registry, so that after
 * a crash the next run can find it and rebuild it. The path is stored under one value name, and an
 * empty string means no recovery is pending. IsRecoveryNeeded reads that value. Recover asks the
 * native recorder to rebuild the trec file inside the folder. DeleteTempRecordingDirectory removes
 * the folder and clears the value.
 */
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using CamtasiaRecorder.Properties;
using SystemInterface.IO;
using System;
using System.IO;
using SystemInterface.Microsoft.Win32;
using static EditionConstantsCS.RegistryKeyPathProvider;

namespace CamtasiaRecorder.FileManager
{
	public class CrashRecovery : ICrashRecovery, ICrashRecoveryState
	{
        readonly IRegistry _registry;
        readonly IDirectory _directory;
        readonly IRecorder _recorder;

        public CrashRecovery(IRegistry registry, IDirectory directory, IRecorder recorder)
        {
            _registry = registry ?? throw new ArgumentNullException(nameof(registry));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
        }

        public void SetRecoveryLocation(string recordingTempFolder)
        {
            SetRecoveryLocationRegKey(recordingTempFolder);
        }

        public void ClearRecoveryLocation()
        {
            SetRecoveryLocationRegKey(string.Empty);
        }

        private void SetRecoveryLocationRegKey(string newValue)
        {
            using var key = _registry.CurrentUser.CreateSubKey(RecorderRegKeyPath);

            key.SetValue("CrashRecoveryLocation", newValue);
        }

        private string GetRecoveryLocationRegKey()
        {
            using var key = _registry.CurrentUser.CreateSubKey(RecorderRegKeyPath);
            // An absent value returns the empty-string default, which IsRecoveryNeeded treats as
            // nothing to recover.
            return (string)key.GetValue("CrashRecoveryLocation", string.Empty);
        }

        public bool IsRecoveryNeeded()
        {
            var folder = GetRecoveryLocationRegKey();
            if(String.IsNullOrEmpty(folder))
            {
                return false;
            }
            // A folder that has since vanished is stale, so the value is cleared to keep the
            // recovery prompt from appearing again on the next start.
            if (!_directory.Exists(folder))
            {
                ClearRecoveryLocation();
                return false;
            }

            return true;
        }

        static string EnsureTrailingDirectorySeparator(string folder)
        {
            if(!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                return folder + Path.DirectorySeparatorChar;
            }

            return folder;
        }

        public string Recover()
        {
            // The input name must match the name TempTrecFile gives the live recording in the same
            // folder.
            const string inputTrecFileName = "cs_recording.trec";
            const string recoveredTrecFileName = "recovered.trec";

            // A missing separator is appended, so a folder ending in trecRec gets a separator
            // after it. Path.Combine works either way, so the separator only changes the folder
            // argument passed to the recorder.
            var folder = EnsureTrailingDirectorySeparator(GetRecoveryLocationRegKey());
           
            var inputTrecPath = Path.Combine(folder, inputTrecFileName);
            var recoveredTrecPath = Path.Combine(folder, recoveredTrecFileName);

            // A false result becomes RecoveryFailedException, which CrashRecoveryManager catches
            // so it can offer the user another try.
            if(!_recorder.RecoverRecording(folder, inputTrecPath, recoveredTrecPath))
            {
                throw new RecoveryFailedException(string.Format(Resources.IDS_RecoveryFailedInFolder, folder));
            }
            return recoveredTrecPath;
        }

        public void DeleteTempRecordingDirectory()
        {
            var folder = GetRecoveryLocationRegKey();
            try
            {
                _directory.Delete(folder, true);
            }
            catch(Exception)
            {
                //we tried, but we couldn't delete the crashed recording. Not sure what to do about this;
                //at a minimum we can just make sure it doesn't mess up our crash recovery state for the next time.
            }
            ClearRecoveryLocation();
        }
	}
}
