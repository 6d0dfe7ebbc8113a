/*
 * Drives a dialog that offers three choices about a project linked through the Audiate
 * integration, plus a help button. The primary button calls LaunchAudiateFromLinking. A one-shot
 * timer then keeps that button disabled for ten seconds, and it is enabled only while the timer is
 * idle and IsAudiateInstalled returns true. The secondary button strips the integration metadata,
 * saves, and sets DialogResult to false. The third saves, closes the main window, and sets
 * DialogResult to true. StartDisableTimerIfNecessary lets the host start with the primary button
 * disabled unless a linked project was opened.
 */
using System;
using InteropDependencies.AudiateIntegration;
using InteropDependencies.ExternalWebAccess;
using Prism.Commands;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Audiate
{
    public class AudiateUnlinkDialogViewModel : ReusableDialogViewModel
    {
        private readonly WPFCommonFiles.Interfaces.IEditorInterop _editorInterop;
        private readonly IAudiateIntegration _audiateIntegration;
        private readonly IAudiateIntegrationGate _audiateIntegrationGate;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly ITimerWrapper _buttonDisableTimer;
        /// <summary>
        /// True while the ten-second timer runs. PrimaryButtonCanClick reads this flag, so every
        /// change is followed by RaiseCanExecuteChanged so the button re-queries its enabled state.
        /// </summary>
        private bool _primaryButtonDisabled;

        public AudiateUnlinkDialogViewModel(IAudiateIntegration audiateIntegration,
            WPFCommonFiles.Interfaces.IEditorInterop editorInterop, IAudiateIntegrationGate audiateIntegrationGate,
            IApplicationMainWindowWrapper applicationMainWindowWrapper, IUrlLauncherGate urlLauncherGate,
            ITimerWrapperFactory timerWrapperFactory)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _audiateIntegration = audiateIntegration ?? throw new ArgumentNullException(nameof(audiateIntegration));
            _audiateIntegrationGate = audiateIntegrationGate ??
                                      throw new ArgumentNullException(nameof(audiateIntegrationGate));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ??
                                            throw new ArgumentNullException(
                                                nameof(applicationMainWindowWrapper));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            // The factory is only used below to build the timer and is not stored, so it gets its
            // own null check instead of a null-coalescing assignment.
            if (timerWrapperFactory == null) throw new ArgumentNullException(nameof(timerWrapperFactory));


            // One timer is created here and reused by every StartDisableTimer call. DataBind
            // priority queues its tick on the dispatcher at the same level as binding updates.
            _buttonDisableTimer = timerWrapperFactory.Create(System.Windows.Threading.DispatcherPriority.DataBind,
                TimeSpan.FromSeconds(10));

            // The window close button and checkbox are hidden, leaving the three action buttons
            // and help as the visible controls.
            ShowWindowCloseButton = false;
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            ShowThirdActionButton = true;
            ShowHelpButton = true;

            PrimaryButtonText = string.Format(Resources.IDS_Audiate_UnlinkDialog_OpenButton,
                "Audiate");
            SecondaryButtonText = string.Format(Resources.IDS_Audiate_UnlinkDialog_UnlinkButton,
                "Audiate");
            ThirdButtonText = string.Format(Resources.IDS_Audiate_UnlinkDialog_CloseButton,
                "Camtasia Editor");
            HeaderText = string.Format(Resources.IDS_Audiate_Sync_Header,
                "Camtasia Editor",
                "Audiate");
            ContentLine1 = string.Format(Resources.IDS_Audiate_UnlinkDialog_Content_Line1,
                "Audiate");
            ContentLine3 = string.Format(Resources.IDS_Audiate_UnlinkDialog_Content_Line3,
                "Camtasia Editor",
                "Audiate");
        }

        public string ContentLine1 { get; }
        public string ContentLine3 { get; }

        /// <summary>
        /// Passing true leaves the primary button enabled at once. Passing false disables it for
        /// ten seconds, the same as after a launch.
        /// </summary>
        public void StartDisableTimerIfNecessary(bool openedLinkedProject)
        {
            if (openedLinkedProject) return;
            StartDisableTimer();
        }

        protected override bool PrimaryButtonCanClick() =>
            !_primaryButtonDisabled && _audiateIntegration.IsAudiateInstalled();

        /// <summary>
        /// Launches first and then disables the button, so further clicks within ten seconds cannot
        /// start another launch.
        /// </summary>
        protected override void PrimaryButtonHandler()
        {
            _audiateIntegration.LaunchAudiateFromLinking();
            StartDisableTimer();
        }

        private void StartDisableTimer()
        {
            _primaryButtonDisabled = true;
            PrimaryButtonCommand.RaiseCanExecuteChanged();
            _buttonDisableTimer.Tick += ButtonDisableTimer_Tick;
            _buttonDisableTimer.StartTimer();
        }

        /// <summary>
        /// Runs once per start. It re-enables the button, stops the timer and unsubscribes itself,
        /// so the next StartDisableTimer call subscribes afresh.
        /// </summary>
        private void ButtonDisableTimer_Tick(object sender, EventArgs e)
        {
            _primaryButtonDisabled = false;
            PrimaryButtonCommand.RaiseCanExecuteChanged();
            _buttonDisableTimer.StopTimer();
            _buttonDisableTimer.Tick -= ButtonDisableTimer_Tick;
        }

        protected override void SecondaryButtonHandler()
        {
            // The metadata is removed before the save, so the project that gets written no longer
            // carries the link.
            _audiateIntegrationGate.RemoveAudiateMetaData();
            _editorInterop.SaveProject();
            DialogResult = false;
        }

        protected override void ThirdButtonHandler()
        {
            // The project is saved before Close, so it is written while the main window still
            // exists.
            _editorInterop.SaveProject();
            _applicationMainWindowWrapper.Close();
            DialogResult = true;
        }

        protected override void ShowHelp()
        {
            // Opens the online help topic for this integration, then lets the base class run its
            // own help handling.
            _urlLauncherGate.LaunchOnlineHelp(HelpTopics.WorkingWithAudiate);
            base.ShowHelp();
        }
    }
}
