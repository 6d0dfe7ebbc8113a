/*
 * Exposes the commands and flags a view uses to edit, continue, unlink or edit media as text
 * through the integration services. EvaluateAudiateMetaData recomputes every flag from the gate at
 * three points: at construction, when metadata is added or removed, and when the media selection
 * changes. The can-execute checks of the two edit commands read the resulting private flags.
 * CanShowAudiate is fixed by the deployment switch at construction, so ShouldShowAudiate changes
 * only when CanInteractWithAudiate does.
 */
using System.Windows.Input;
using InteropDependencies.AudiateIntegration;
using ISelectionGate = WPFCommonFiles.Interfaces.ISelectionGate;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Timeline;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.DeploymentTool;

namespace WPFCommonFiles.Audiate
{
    public class AudiateViewModel : ViewModelBase, IAudiateViewModel
    {
        private readonly IAudiateIntegration _audiateIntegration;
        private readonly IAudiateIntegrationGate _audiateIntegrationGate;
        private readonly ISelectionGate _selectionGate;
        private readonly IUrlLauncherGate _urlLauncherGate;

        private bool _canEditInAudiate;
        private bool _canEditAsText;
        private bool _singleSelectedMediaHasAudiateMetadata;
        private bool _canInteractWithAudiate;

        public ICommand EditInAudiateCommand { get; }
        public ICommand ContinueInAudiateCommand { get; }
        public ICommand UnlinkFromAudiateCommand { get; }
        public ICommand OpenAudiateHelpLinkCommand { get; }
        public ICommand EditAsTextCommand { get; }

        public bool CanShowAudiate { get; }

        public AudiateViewModel(IAudiateIntegration audiateIntegration, IAudiateIntegrationGate audiateIntegrationGate,
            IDeploymentSwitchProvider deploymentSwitchProvider, ISelectionGate selectionGate, IUrlLauncherGate urlLauncherGate)
        {
            _audiateIntegration = audiateIntegration ?? throw new System.ArgumentNullException(nameof(audiateIntegration));
            _audiateIntegrationGate = audiateIntegrationGate ?? throw new System.ArgumentNullException(nameof(audiateIntegrationGate));
            // The provider is checked but not stored; it is read once, below, to set
            // CanShowAudiate.
            if (deploymentSwitchProvider == null)
            {
                throw new System.ArgumentNullException(nameof(deploymentSwitchProvider));
            }
            _selectionGate = selectionGate ?? throw new System.ArgumentNullException(nameof(selectionGate));
            _urlLauncherGate = urlLauncherGate ?? throw new System.ArgumentNullException(nameof(urlLauncherGate));

            // Observe is given the name of the same property that the can-execute lambda reads.
            EditInAudiateCommand = new ActionCommand(EditInAudiate, () => CanEditInAudiate)
                .Observe(this, nameof(CanEditInAudiate));
            // These three commands have no can-execute check, so the selection never disables
            // them; the integration call alone decides what happens.
            ContinueInAudiateCommand = new ActionCommand(ContinueInAudiate);
            UnlinkFromAudiateCommand = new ActionCommand(UnlinkFromAudiate);
            OpenAudiateHelpLinkCommand = new ActionCommand(OpenAudiateHelpLink);
            EditAsTextCommand = new ActionCommand(EditAsText, () => CanEditAsText)
                .Observe(this, nameof(CanEditAsText));

            CanShowAudiate = deploymentSwitchProvider.ShowAudiate();

            _audiateIntegrationGate.AudiateMetaDataAdded += OnAudiateMetaDataChanged;
            _audiateIntegrationGate.AudiateMetaDataRemoved += OnAudiateMetaDataChanged;
            _selectionGate.MediaSelectionChanged += OnMediaSelectionChanged;

            // The initial evaluation makes the flags match the current selection before any event
            // fires.
            EvaluateAudiateMetaData();
        }

        private void OnAudiateMetaDataChanged(object sender, AudiateStateChangedEventArgs e)
        {
            EvaluateAudiateMetaData();
        }

        private void OnMediaSelectionChanged(object sender, MediaSelectionChangedEventArgs e)
        {
            EvaluateAudiateMetaData();
        }

        private void EvaluateAudiateMetaData()
        {
            CanInteractWithAudiate = _audiateIntegrationGate.IsTimelineSelectionAudiateCompatible();

            // While IsEditingInAudiate is true, any metadata on the single selected media counts;
            // otherwise only new metadata counts.
            SingleSelectedMediaHasAudiateMetadata = _audiateIntegrationGate.IsEditingInAudiate()
                ? _audiateIntegrationGate.SingleMediaSelectedHasMetadata()
                : _audiateIntegrationGate.SingleMediaSelectedHasNewMetadata();

            CanEditInAudiate = _audiateIntegrationGate.SingleSelectedAudioMediaDoesNotHaveAudiateMetadata(true);

            // This is computed last because it depends on the two values above. Media that
            // CanEditInAudiate allows gives true through the first term; media with metadata that
            // cannot be edited afresh gives true through the second; neither case gives false.
            CanEditAsText = CanEditInAudiate || SingleSelectedMediaHasAudiateMetadata;
        }

        /// <summary>
        /// CanShowAudiate never changes after construction, so change notification for this
        /// property is raised only from the CanInteractWithAudiate setter.
        /// </summary>
        public bool ShouldShowAudiate => CanShowAudiate && CanInteractWithAudiate;

        private bool CanEditInAudiate
        {
            get { return _canEditInAudiate; }
            set
            {
                SetProperty(ref _canEditInAudiate, value);
            }
        }

        private void EditInAudiate()
        {
            _audiateIntegration.EditInAudiate();
        }

        private void ContinueInAudiate()
        {
            _audiateIntegration.ContinueEditingInAudiate();
        }

        private void UnlinkFromAudiate()
        {
            _audiateIntegration.UnlinkFromAudiate();
        }

        private void OpenAudiateHelpLink()
        {
            _urlLauncherGate.LaunchOnlineHelp(HelpTopics.AudioTasksAllEditText);
        }

        private bool CanEditAsText
        {
            get { return _canEditAsText; }
            set
            {
                SetProperty(ref _canEditAsText, value);
            }
        }

        private void EditAsText()
        {
            // Starting a new text edit takes precedence: when both flags are true, only
            // StartEditAsText runs.
            if (CanEditInAudiate)
            {
                _audiateIntegration.StartEditAsText();
                return;
            }

            // When neither flag is true, the command does nothing.
            if (SingleSelectedMediaHasAudiateMetadata)
            {
                _audiateIntegration.ContinueEditAsText();
            }
        }

        public bool SingleSelectedMediaHasAudiateMetadata
        {
            get { return _singleSelectedMediaHasAudiateMetadata; }
            set
            {
                SetProperty(ref _singleSelectedMediaHasAudiateMetadata, value);
            }
        }

        public bool CanInteractWithAudiate
        {
            get { return _canInteractWithAudiate; }
            set
            {
                // The result of SetProperty gates the call, so ShouldShowAudiate is announced only
                // when this value actually changes.
                if (SetProperty(ref _canInteractWithAudiate, value))
                {
                    OnPropertyChanged(nameof(ShouldShowAudiate));
                }
            }
        }
    }
}
