/*
 * View model for the final page: FinishState picks a header and message from a table of resource
 * keys. Finish decides whether to prompt for a restart and whether to launch the installed
 * program, then exits the bootstrapper. Text is resolved from resources on every read, so culture
 * changes and state changes only need property-changed notices.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using CSBA.Interfaces;
using CSBA.Properties;
using WPFCommonViewModel.Command;
using CSBA.Localization;
using CSBA.Windows;

namespace CSBA.ViewModel
{
    public class FinishedViewModel : PanelViewModelBase
    {
        public FinishedViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher) : base(bootstrapper, installStateSwitcher)
        {
            // There is one entry per finish state. All but Cancel pass a fixed product-name
            // argument for the message's format placeholder; Cancel falls back to the empty
            // default.
            _finishStateMessages = new Dictionary<FinishState, FinishStateText>
            {
                [FinishState.Install] =  new FinishStateText("FinishedDialog_HeaderTextBlock_InstallSuccess", "FinishedDialog_MessageTextBlock_InstallSuccess", "ObsaDex Camtasia 2019"),
                [FinishState.Modify] = new FinishStateText("FinishedDialog_HeaderTextBlock_ModifySuccess", "FinishedDialog_MessageTextBlock_ModifySuccess", "ObsaDex Camtasia 2019"),
                [FinishState.Repair] = new FinishStateText("FinishedDialog_HeaderTextBlock_RepairSuccess", "FinishedDialog_MessageTextBlock_RepairSuccess", "ObsaDex Camtasia 2019"),
                [FinishState.Uninstall] = new FinishStateText("FinishedDialog_HeaderTextBlock_UninstallSuccess", "FinishedDialog_MessageTextBlock_UninstallSuccess", "ObsaDex Camtasia 2019"),
                [FinishState.Cancel] = new FinishStateText("FinishedDialog_HeaderTextBlock_SetupCanceled", "FinishedDialog_MessageTextBlock_SetupCancelled")
            };

            CultureObserver.CultureChanged += CultureObserverOnCultureChanged;
        }

        private void CultureObserverOnCultureChanged(object sender, System.EventArgs e)
        {
            OnPropertyChanged("FinishStateHeader");
            OnPropertyChanged("FinishStateMessage");
        }

        public FinishState FinishState
        {
            get => _finishState;
            set
            {
                // Both dependent texts are re-raised even when SetProperty finds the value
                // unchanged.
                SetProperty(ref _finishState, value);
                OnPropertyChanged("FinishStateMessage");
                OnPropertyChanged("FinishStateHeader");
            }
        }

        /// <summary>
        /// A FinishState without a table entry throws KeyNotFoundException here.
        /// </summary>
        public string FinishStateHeader => _finishStateMessages[FinishState].Header;
        
        public string FinishStateMessage => _finishStateMessages[FinishState].Message;

        public void Finish()
        {
            bool result = false;
            if (_bootstrapper.RequiresRestart())
            {
                RestartWindow restartWindow = new RestartWindow();
                // A dialog closed without a result (null) counts as declining the restart.
                result = restartWindow.ShowDialog() ?? false;
                _bootstrapper.SetShouldRestartOnExit(result);
            }

            // Launches only when no restart was accepted, the start option is on, and the recorded
            // state is exactly "Install" under a case-sensitive compare. Repair, modify and
            // uninstall runs therefore never launch.
            if (!result && _bootstrapper.GetStartCamtasia() && string.Compare(_bootstrapper.GetBootstrapperInternalState(), "Install") == 0)
            {
                launchCamtasia();
            }

            // Reached on every path, including after a failed launch.
            _bootstrapper.Exit(0);
        }

        public ICommand FinishCommand => _finishCommand ?? (_finishCommand = new RelayCommand(Finish, () => true));

        class FinishStateText
        {
            private readonly string _headerResourceName;
            private readonly string _messageResourceName;
            private readonly string _messageFormatArg;

            public FinishStateText(string headerResourceName, string messageResourceName, string messageFormatArg = "")
            {
                _headerResourceName = headerResourceName;
                _messageResourceName = messageResourceName;
                _messageFormatArg = messageFormatArg;
            }

            public string Header => Resources.ResourceManager.GetString(_headerResourceName);

            /// <summary>
            /// The format argument fills the resource's placeholder; if the resource text has none,
            /// string.Format ignores the argument.
            /// </summary>
            public string Message => string.Format(Resources.ResourceManager.GetString(_messageResourceName), _messageFormatArg);
        }

        private void launchCamtasia()
        {
            try
            {
                // The program is started directly, not through the shell, from the fixed
                // executable name under the install directory. Any failure is swallowed so that
                // Finish still exits.
                Process process = new Process
                {
                    StartInfo =
                    {
                        FileName = Path.Combine(_bootstrapper.GetInstallDir(), "CamtasiaStudio.exe"),
                        UseShellExecute = false
                    }
                };

                process.Start();
            }
            catch { }
        }

        private readonly Dictionary<FinishState, FinishStateText> _finishStateMessages;
        private FinishState _finishState;
        private ICommand _finishCommand;
    }
}
