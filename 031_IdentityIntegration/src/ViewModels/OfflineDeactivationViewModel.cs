/*
 * Backs the offline deactivation dialog. GenerateDeactivationCertificateCommand asks the injected
 * confirmation callback and, if it returns true, tells the gate to deactivate offline. The
 * resulting certificate arrives through the gate's OfflineDeactivationCertificateChanged event,
 * which sets DeactivationCertificateRequest. Only the OK button is shown.
 */
using System;
using System.Windows.Input;
using InteropDependencies.Registration;
using NeverTranslateNS;
using WPFCommonViewModel.Command;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;

namespace IdentityIntegration.ViewModels
{
    public class OfflineDeactivationViewModel : ReusableDialogViewModel
    {
        private readonly IDeactivateOfflineGate _deactiveOfflineGate;
        private Func<bool> _confirmDeactivation;
        private string _deactivationCertificateRequest;

        public string DeactivationCertificateRequest
        {
            get => _deactivationCertificateRequest;

            set
            {
                SetProperty(ref _deactivationCertificateRequest, value);
                // HasGeneratedCertificate is computed from DeactivationCertificateRequest, so its
                // change notification is raised here by hand. It becomes true once a non-empty
                // certificate arrives.
                OnPropertyChanged(nameof(HasGeneratedCertificate));
            }
        }

        public string DeactivationUrl { get; }

        public bool HasGeneratedCertificate => !string.IsNullOrEmpty(DeactivationCertificateRequest);

        public ICommand GenerateDeactivationCertificateCommand { get; }
        public ICommand SaveAsCommand { get; }

        public OfflineDeactivationViewModel(ICommand saveAsCommand, IDeactivateOfflineGate deactiveOfflineGate, Func<bool> confirmDeactivation)
        {
            SaveAsCommand = saveAsCommand ?? throw new ArgumentNullException(nameof(saveAsCommand));
            _deactiveOfflineGate = deactiveOfflineGate ?? throw new ArgumentNullException(nameof(deactiveOfflineGate));
            _confirmDeactivation = confirmDeactivation  ?? throw new ArgumentNullException(nameof(confirmDeactivation));

            DeactivationUrl = Resources.IDS_Licensing_OfflineDeactivation_Url;

            ShowCheckbox = false;
            ShowSecondaryActionButton = false;
            ShowThirdActionButton = false;

            PrimaryButtonText = Resources.IDS_OK;

            // Subscribing in the constructor means any certificate the gate raises after
            // construction updates this view model.
            _deactiveOfflineGate.OfflineDeactivationCertificateChanged += OnOfflineDeactivationCertificateChanged;
            
            GenerateDeactivationCertificateCommand = new RelayCommand(OnDeactivationCertificateRequest);
        }

        private void OnOfflineDeactivationCertificateChanged(object sender, DeactivateOfflineArgs deactivateOfflineArgs)
        {
            DeactivationCertificateRequest = deactivateOfflineArgs.OfflineDeactivationCertificate;
        }

        private void OnDeactivationCertificateRequest()
        {
            // A false answer from the confirmation leaves the gate untouched, so no certificate is
            // produced and HasGeneratedCertificate keeps its value.
            if (_confirmDeactivation())
            {
                _deactiveOfflineGate.DeactiveOffline();
            }
        }
    }
}
