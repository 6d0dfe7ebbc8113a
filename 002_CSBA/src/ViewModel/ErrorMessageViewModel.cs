/*
 * Panel view model for the error page: it holds an error code, a message and a log path, and
 * exposes a Has flag for each so bindings can hide empty parts. It also provides a command that
 * opens the log.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using CSBA.Interfaces;
using WPFCommonViewModel.Command;

namespace CSBA.ViewModel
{
    public class ErrorMessageViewModel : PanelViewModelBase
    {
        public ErrorMessageViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher) : base(bootstrapper, installStateSwitcher)
        {
        }
        
        /// <summary>
        /// These start empty so both Has flags read false until a value is set; the log path starts
        /// null, which also reads as absent.
        /// </summary>
        private string _errorCode = string.Empty;
        private string _errorMessage = string.Empty;
        private string _logFile;

        public string ErrorCode
        {
            get => _errorCode;
            set
            {
                _errorCode = value; 
                OnPropertyChanged("ErrorCode");
                // Raised along with the value because HasErrorCode is computed and gets no notice
                // of its own; the other two setters follow the same pattern.
                OnPropertyChanged("HasErrorCode");
            }
        }

        public bool HasErrorCode => !string.IsNullOrEmpty(ErrorCode);

        public string ErrorMessage
        {
            get => _errorMessage;
            set
            {
                _errorMessage = value; 
                OnPropertyChanged("ErrorMessage");
                OnPropertyChanged("HasErrorMessage");
            }
        }

        public bool HasErrorMessage => !string.IsNullOrEmpty(ErrorMessage);

        public string LogFile
        {
            get => _logFile;
            set
            {
                _logFile = value;
                OnPropertyChanged("LogFile");
                OnPropertyChanged("HasLogFile");
            }
        }

        public bool HasLogFile => !string.IsNullOrEmpty(LogFile);

        private void LaunchLogFile()
        {
            try
            {
                // Process.Start with a bare path goes through the shell, so the file opens in its
                // associated program. A missing file or a failed launch is swallowed and the page
                // stays as it is.
                Process.Start(LogFile);
            }
            catch (FileNotFoundException)
            {
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
        }

        public ICommand LogFileLinkCommand => _logFileLinkCommand ?? (_logFileLinkCommand = new RelayCommand(LaunchLogFile, () => true));

        private ICommand _logFileLinkCommand;
    }
}
