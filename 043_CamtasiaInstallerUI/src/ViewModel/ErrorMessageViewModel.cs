/*
 * Holds what the error panel displays: an error code, a message and a log file path. Each value is
 * paired with a Has flag that is true only for text that is neither null nor empty. Every setter
 * raises notification for both the value and its flag, so visibility bindings update together with
 * the text. A command opens the log file through the shell.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using CamtasiaInstallerUI.Interfaces;
using WPFCommonViewModel.Command;

namespace CamtasiaInstallerUI.ViewModel
{
    public class ErrorMessageViewModel : PanelViewModelBase

    {
        public ErrorMessageViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher)
            : base(bootstrapper, installStateSwitcher)
        {
        }

        /// <summary>
        /// Starts empty rather than null, so HasErrorCode begins false.
        /// </summary>
        private string _errorCode = string.Empty;

        public string ErrorCode
        {
            get => this._errorCode;
            // There is no equality check, so notification is raised on every assignment, even when
            // the value is unchanged.
            set
            {
                this._errorCode = value;

                this.OnPropertyChanged(nameof(this.ErrorCode));
                this.OnPropertyChanged(nameof(this.HasErrorCode));
            }
        }

        public bool HasErrorCode => !string.IsNullOrEmpty(this.ErrorCode);

        private string _errorMessage = string.Empty;

        public string ErrorMessage
        {
            get => this._errorMessage;
            set
            {
                this._errorMessage = value;

                this.OnPropertyChanged(nameof(this.ErrorMessage));
                this.OnPropertyChanged(nameof(this.HasErrorMessage));
            }
        }

        public bool HasErrorMessage => !string.IsNullOrEmpty(this.ErrorMessage);

        /// <summary>
        /// This field has no initializer, so it starts null and HasLogFile begins false.
        /// </summary>
        private string _logFile;
        public string LogFile
        {
            get { return this._logFile; }
            set
            {
                this._logFile = value;

                this.OnPropertyChanged(nameof(this.LogFile));
                this.OnPropertyChanged(nameof(this.HasLogFile));
            }
        }

        public bool HasLogFile => !string.IsNullOrEmpty(this.LogFile);

        private ICommand _logFileLinkCommand;

        private void LaunchLogFile()
        {
            // A missing file or a shell failure (Win32Exception) is swallowed, and the click then
            // does nothing visible. Other exception types still propagate.
            try
            {
                // UseShellExecute lets the shell open the path with its associated program instead
                // of starting it as an executable.
                Process.Start(new ProcessStartInfo(this.LogFile) { UseShellExecute = true });
            }
            catch (FileNotFoundException)
            {
            }
            catch (System.ComponentModel.Win32Exception)
            {
            }
        }

        public ICommand LogFileLinkCommand => this._logFileLinkCommand ?? (this._logFileLinkCommand = new RelayCommand(() => this.LaunchLogFile(), () => true));
    }
}
