/*
 * Creates and removes the temporary folder that the native recorder writes each recording into.
 * CreateTempTrecFile picks a unique trecRec folder under the configured temporary storage folder.
 * If that folder cannot be created, it falls back to the system temp path. It then gives the
 * recorder both the folder and the cs_recording.trec file name inside it. The two Current
 * properties keep these paths until the next call, and DeleteTempFolder removes that folder.
 */
using System;
using System.IO;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using CamtasiaRecorder.Options;
using SystemInterface.IO;
using WPFSharedFiles;
using IUniqueNameCreator = SharedManagedTypes.IUniqueNameCreator;

namespace CamtasiaRecorder.FileManager
{
    public class TempTrecFile : ITempTrecFile
    {
        #region Fields

        readonly IUniqueNameCreator _uniqueNameCreator;
        readonly IDirectory _directory;
        readonly IRecorder _recorder;
        readonly RecorderOptions _recorderOptions;

        #endregion
        #region Construction/Destruction

        public TempTrecFile(IUniqueNameCreator uniqueNameCreator, IDirectory directory, IRecorder recorder, RecorderOptions recorderOptions)
        {
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
            _recorderOptions = recorderOptions ?? throw new ArgumentNullException(nameof(recorderOptions));
        }

        #endregion

        #region ITempTrecFile Members

        string CreateTempTrecFolder()
        {
            var tempPath = _recorderOptions.Get<string>(OptionIds.TemporaryStorageFolder).Value;
            // The option's value is used as is; an unusable path shows up only when
            // CreateDirectory fails below.
            var folderPath = Path.Combine(tempPath, "trecRec");

            // Here we are passing the folderPath argument for the directory filepath parameter and no file extension.
            // See GetUniqueFileName() method for more info.
            var uniqueFolder = _uniqueNameCreator.GetUniqueDirectory(folderPath, default);

            try
            {
                _directory.CreateDirectory(uniqueFolder);
            }
            catch
            {
                // Fallback to TEMP if the user specified output folder is inaccessible
                folderPath = Path.Combine(Path.GetTempPath(), "trecRec");

                // Here we are passing the folderPath argument for the directory filepath parameter and no file extension.
                // See GetUniqueFileName() method for more info.
                uniqueFolder = _uniqueNameCreator.GetUniqueDirectory(folderPath, default);

                // A second failure is not caught. It reaches the caller of CreateTempTrecFile, and
                // the Current properties keep their earlier values.
                _directory.CreateDirectory(uniqueFolder);
            }

            return uniqueFolder;
        }

        public void CreateTempTrecFile()
        {
            // Until this first runs, CurrentTempTrecFolder is null, and a call to DeleteTempFolder
            // before then does nothing useful.
            CurrentTempTrecFolder = CreateTempTrecFolder();
            _recorder.SetOutputPath(CurrentTempTrecFolder);

            // This name has to match the input file name that CrashRecovery.Recover looks for in
            // the same folder.
            CurrentTempTrecFile = Path.Combine(CurrentTempTrecFolder, "cs_recording.trec");
            _recorder.SetTRECFileName(CurrentTempTrecFile);
        }

        public void DeleteTempFolder()
        {
            try
            {
                // Any failure is swallowed, so callers cannot tell whether the folder is gone, and
                // the properties keep their values.
                _directory.Delete(CurrentTempTrecFolder, recursive: true);
            }
            catch
            {
                //Ignore
            }
        }
        #endregion

        /// <summary>
        /// CreateTempTrecFile sets this together with CurrentTempTrecFolder, and the file always
        /// sits directly inside that folder.
        /// </summary>
        public string CurrentTempTrecFile { get; private set; }
        public string CurrentTempTrecFolder { get; private set; }
    }
}
