/*
 * Asks the user for the recording's file name with a Save As dialog owned by the main window and
 * filled in with a timestamp name from TrecNameGenerator. A name with any extension other than
 * .trec is rejected with an error message, and the dialog is shown again. Cancelling returns
 * String.Empty instead of a path.
 */
using System;
using System.IO;
using CamtasiaRecorder.Dialogs;
using CamtasiaRecorder.Properties;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;
using IApplicationMainWindowWrapper = WPFCommonFiles.Wrappers.IApplicationMainWindowWrapper;

namespace CamtasiaRecorder.FileManager
{
    public class UserChosenFileNameRule : IRecordingFileNameRule
    {
        #region Fields

        readonly ISaveFileDialogWrapper _saveFileDialogWrapper;
        readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        readonly IRecorderDialogDisplayer _recorderDialogDisplayer;

        #endregion
        #region Construction/Destruction

        public UserChosenFileNameRule(ISaveFileDialogWrapper saveFileDialogWrapper, IApplicationMainWindowWrapper applicationMainWindowWrapper, 
            IRecorderDialogDisplayer recorderDialogDisplayer)
        {
            _saveFileDialogWrapper = saveFileDialogWrapper ?? throw new ArgumentNullException(nameof(saveFileDialogWrapper));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _recorderDialogDisplayer = recorderDialogDisplayer ?? throw new ArgumentNullException(nameof(recorderDialogDisplayer));
        }

        #endregion
        #region IRecordingFileNameRule Members

        public string CreateFileName()
        {
            // A new dialog is created on every call, including each retry, so the title, filter
            // and default name are set again each time.
            _saveFileDialogWrapper.CreateFileDialog();
            _saveFileDialogWrapper.Title = Resources.IDS_Recorder_Recording_Finished_Save_Dialog_Header;
            _saveFileDialogWrapper.Filter = string.Format(Resources.IDS_TrecFileFilter, "Camtasia");
            _saveFileDialogWrapper.FileName = TrecNameGenerator.Generate(DateTime.Now, System.Globalization.CultureInfo.CurrentCulture);
            
            if(_saveFileDialogWrapper.ShowDialog(_applicationMainWindowWrapper.Window))
            {
                var extension = Path.GetExtension(_saveFileDialogWrapper.FileName);
                // The comparison is exact and case-sensitive, so a name ending in .TREC, or one
                // with no extension (which gives an empty string), is rejected.
                if (extension != ".trec")
                {
                    _recorderDialogDisplayer.ShowMessage(String.Format(Resources.IDS_Recorder_Recorder_Save_Prompt_Invalid_Extension, extension), System.Windows.MessageBoxImage.Error);
                    // The recursion shows the dialog again. Each rejected name adds one level, and
                    // a cancel at any depth passes String.Empty back up the chain.
                    return CreateFileName();
                }

                return _saveFileDialogWrapper.FileName;
            }

            return String.Empty;
        }

        #endregion
    }
}
