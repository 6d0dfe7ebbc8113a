/*
 * Drives the final panel. FinishState selects a header and a message from a table built in the
 * constructor. Finish first asks about a restart when the bootstrapper needs one and passes the
 * answer on. It then starts the installed editor only after a fresh install that needs no restart
 * and where the user asked for a launch, and finally asks for the main window to close. Window
 * display, process launch and window closing all go through injected interfaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Localization;
using CamtasiaInstallerUI.Properties;
using CamtasiaInstallerUI.Windows;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using static CamtasiaInstallerUI.ViewModel.FinishState;

namespace CamtasiaInstallerUI.ViewModel
{
    public class FinishedViewModel : PanelViewModelBase
    {
        private readonly IWindowDisplayer _windowDisplayer;
        private readonly IProcessLauncher _processLauncher;
        private readonly IWindowEventAggregator _windowEventAggregator;

        public FinishedViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher, IWindowDisplayer windowDisplayer, IProcessLauncher processLauncher, IWindowEventAggregator windowEventAggregator)
            : base(bootstrapper, installStateSwitcher)
        {
            this._windowDisplayer = windowDisplayer;
            this._processLauncher = processLauncher;
            this._windowEventAggregator = windowEventAggregator;

            // The table stores resource names rather than strings, so each read resolves text in
            // the current culture. It has entries for five states; any FinishState without an
            // entry makes FinishStateHeader and FinishStateMessage throw KeyNotFoundException.
            this._finishStateMessages = new Dictionary<FinishState, FinishStateText>
            {
                [Install] = new FinishStateText(nameof(Resources.FinishedDialog_HeaderTextBlock_InstallSuccess), nameof(Resources.FinishedDialog_MessageTextBlock_InstallSuccess), "Camtasia Editor"),
                [Modify] = new FinishStateText(nameof(Resources.FinishedDialog_HeaderTextBlock_ModifySuccess), nameof(Resources.FinishedDialog_MessageTextBlock_ModifySuccess), "Camtasia Editor"),
                [Repair] = new FinishStateText(nameof(Resources.FinishedDialog_HeaderTextBlock_RepairSuccess), nameof(Resources.FinishedDialog_MessageTextBlock_RepairSuccess), "Camtasia Editor"),
                [Uninstall] = new FinishStateText(nameof(Resources.FinishedDialog_HeaderTextBlock_UninstallSuccess), nameof(Resources.FinishedDialog_MessageTextBlock_UninstallSuccess), "Camtasia Editor"),
                [Cancel] = new FinishStateText(nameof(Resources.FinishedDialog_HeaderTextBlock_SetupCanceled), nameof(Resources.FinishedDialog_MessageTextBlock_SetupCancelled)),
            };

            // Both text properties are computed, so a culture change re-raises them and bindings
            // fetch the text again in the new language.
            CultureObserver.CultureChanged += this.CultureObserverOnCultureChanged;
        }

        private void CultureObserverOnCultureChanged(object sender, EventArgs e)
        {
            this.OnPropertyChanged(nameof(this.FinishStateHeader));
            this.OnPropertyChanged(nameof(this.FinishStateMessage));
        }

        #region strings
        /// <summary>
        /// Pairs a header resource name and a message resource name with a format argument. Header
        /// returns its resource unchanged. Message formats its resource with the argument; for
        /// example, a {0} in the message becomes "Camtasia Editor". The Cancel entry passes no
        /// argument, so it uses the empty default.
        /// </summary>
        private class FinishStateText
        {
            public FinishStateText(string headerResourceName, string messageResourceName, string messageFormatArg = "")
            {
                _headerResourceName = headerResourceName;
                _messageResourceName = messageResourceName;
                _messageFormatArg = messageFormatArg;
            }

            private readonly string _headerResourceName;
            public string Header => Resources.ResourceManager.GetString(this._headerResourceName);

            private readonly string _messageResourceName;
            private readonly string _messageFormatArg;
            public string Message => string.Format(Resources.ResourceManager.GetString(this._messageResourceName), this._messageFormatArg);
        }

        private Dictionary<FinishState, FinishStateText> _finishStateMessages;
        #endregion

        private FinishState _finishState;

        public FinishState FinishState
        {
            get => this._finishState;
            set
            {
                // The two text notifications below are raised even when the state did not change.
                SetProperty(ref _finishState, value);

                this.OnPropertyChanged(nameof(this.FinishStateMessage));
                this.OnPropertyChanged(nameof(this.FinishStateHeader));
            }
        }


        public string FinishStateHeader => this._finishStateMessages[this.FinishState].Header;

        public string FinishStateMessage => this._finishStateMessages[this.FinishState].Message;
        
        public void Finish()
        {
            // RequiresRestart is queried again below, so the launch condition sees the
            // bootstrapper's answer after the restart prompt has been handled.
            if (this._bootstrapper.RequiresRestart())
            {
                var shouldRestart = this._windowDisplayer.ShowRestartWindow();
                this._bootstrapper.SetShouldRestartOnExit(shouldRestart);
            }

            /* Only launch Camtasia if the no reboot is required and the user has checked the "launch Camtasia" checkbox during the install session*/
            if (!this._bootstrapper.RequiresRestart() && this._bootstrapper.GetStartCamtasia() && string.Compare(this._bootstrapper.GetBootstrapperInternalState(), "Install") == 0)
            {
                // Reached only when the internal state equals "Install" under a case-sensitive
                // comparison. Repair, modify and uninstall sessions set other strings and
                // therefore never launch the editor.
                this.launchCamtasia();
            }
            // Runs on every path, whether or not a restart was chosen or a launch was attempted.
            this._windowEventAggregator.RequestCloseMainWindow();
        }
        
        private ICommand _finishCommand;

        public ICommand FinishCommand => this._finishCommand ??
                                         (this._finishCommand = new RelayCommand(() => this.Finish(), () => true));

        private void launchCamtasia()
        {
            // Every exception is swallowed, including one from the install directory lookup, so
            // Finish still goes on to close the window.
            try
            {
                this._processLauncher.Launch(Path.Combine(_bootstrapper.GetInstallDir(), "CamtasiaStudio.exe"));
            }
            catch { }
        }
    }
}
