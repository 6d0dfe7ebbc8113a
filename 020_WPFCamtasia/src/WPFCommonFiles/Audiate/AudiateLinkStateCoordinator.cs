/*
 * Keeps the project's Audiate link state in step with Audiate activity. It subscribes to
 * send-to-Audiate completion, Audiate metadata removal, Audiate protocol start and finish, and
 * project resets. In response it publishes AudiateLinkStateChangedEvent with true or false and
 * shows or closes the unlink dialog. Two shared flags shape this: resets are ignored while a
 * protocol is executing, because the completion handler re-evaluates afterwards, and the unlink
 * dialog is told when it opens from a reset.
 */
using System;
using Prism.Events;
using WPFCommonFiles.Events;
using InteropDependencies.AudiateIntegration;
using WPFSharedFiles;
using WPFSharedFiles.Services;
using WPFCommonFiles.Protocol.ProtocolHandlers;

namespace WPFCommonFiles.Audiate
{
    public class AudiateLinkStateCoordinator
    {
        private readonly IAudiateIntegrationGate _audiateIntegrationGate;
        private readonly IAudiateDialogDisplayer _audiateDialogDisplayer;
        private readonly IEventAggregator _eventAggregator;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IDispatcherService _dispatcherService;
        /// <summary>
        /// True from ProtocolExecutionStarted until ProtocolExecutionCompleted, so reset events
        /// arriving in that window are dropped and only the completion handler evaluates.
        /// </summary>
        private bool _protocolExecuting = false;
        /// <summary>
        /// True only while the dispatched evaluation from a reset runs, so ShowAudiateUnlinkDialog
        /// receives true on that path and false on every other path.
        /// </summary>
        private bool _openedLinkedProject = false;

        public AudiateLinkStateCoordinator(IAudiateIntegrationGate audiateIntegrationGate, 
            IAudiateDialogDisplayer audiateDialogDisplayer, IApplicationMainWindowWrapper applicationMainWindowWrapper,
            IEventAggregator eventAggregator, IAudiateProtocolHandler audiateProtocolHandler, 
            IDispatcherService dispatcherService, IAudiateIntegration audiateIntegration)
        {
            _audiateIntegrationGate = audiateIntegrationGate ?? throw new ArgumentNullException(nameof(audiateIntegrationGate));
            _audiateDialogDisplayer = audiateDialogDisplayer ?? throw new ArgumentNullException(nameof(audiateDialogDisplayer));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));

            if (audiateProtocolHandler is null)
            {
                throw new ArgumentNullException(nameof(audiateProtocolHandler));
            }

            if (audiateIntegration is null)
            {
                throw new ArgumentNullException(nameof(audiateIntegration));
            }

            audiateIntegration.SendToAudiateComplete += OnSendToAudiateComplete;
            _audiateIntegrationGate.AudiateMetaDataRemoved += OnAudiateMetaDataRemoved;
            audiateProtocolHandler.ProtocolExecutionStarted += OnProtocolExecutionStarted;
            audiateProtocolHandler.ProtocolExecutionCompleted += OnProtocolExecutionCompleted;
            _eventAggregator.GetEvent<ResetToDefaultProjectStateEvent>().Subscribe(OnResetToDefaultProjectState);
        }

        private void OnSendToAudiateComplete(object sender, EventArgs e)
        {
            EnterLinkState();
        }

        private void OnAudiateMetaDataRemoved(object sender, EventArgs e)
        {
            // Queued on the dispatcher with BeginInvoke, so closing the dialog and publishing
            // false run later on the dispatcher rather than inside the raiser's call.
            _dispatcherService.BeginInvoke((Action)RemoveLinkState);
        }

        private void OnResetToDefaultProjectState(bool isNewEmptyProject)
        {
            // The flag is checked when the reset arrives, not when the queued action later runs.
            if (_protocolExecuting) return;

            _dispatcherService.BeginInvoke((Action)(() =>
            {
                // The flag is set and cleared inside the same queued action, so EvaluateLinkState
                // sees true only for this reset-driven call.
                _openedLinkedProject = true;
                EvaluateLinkState();
                _openedLinkedProject = false;
            }));
        }

        private void OnProtocolExecutionStarted(object sender, EventArgs e)
        {
            _protocolExecuting = true;
            // Activates the main application window as soon as a protocol starts.
            _applicationMainWindowWrapper.Activate();
        }

        private void OnProtocolExecutionCompleted(object sender, EventArgs e)
        {
            _protocolExecuting = false;
            // Runs after the flag is cleared and covers any resets that were skipped while the
            // protocol ran.
            EvaluateLinkState();
        }

        private void EvaluateLinkState()
        {
            // If the gate reports the project is being edited in Audiate, the link state is
            // entered; otherwise the dialog is closed and false is published.
            if (_audiateIntegrationGate.IsEditingInAudiate())
            {
                EnterLinkState();
            }
            else
            {
                RemoveLinkState();
            }
        }

        private void EnterLinkState()
        {
            // On the send-complete path, true is published whatever the gate reports, but the
            // dialog opens only when the gate confirms editing in Audiate.
            _eventAggregator.GetEvent<AudiateLinkStateChangedEvent>().Publish(true);

            if (_audiateIntegrationGate.IsEditingInAudiate())
            {
                _audiateDialogDisplayer.ShowAudiateUnlinkDialog(_openedLinkedProject);   
            }
        }

        private void RemoveLinkState()
        {
            // The dialog closes before subscribers learn that the link is gone.
            _audiateDialogDisplayer.CloseAudiateUnlinkDialog();
            _eventAggregator.GetEvent<AudiateLinkStateChangedEvent>().Publish(false);
        }
    }
}
