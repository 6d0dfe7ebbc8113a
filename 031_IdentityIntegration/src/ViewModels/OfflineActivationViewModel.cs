/*
 * Backs the offline activation dialog. It shows the certificate request and activation URL,
 * collects the certificate the user pastes in, and keeps the primary Register button disabled
 * until that certificate is non-empty. The Exit button runs the base secondary handling only after
 * the injected cancel-confirmation callback returns false.
 */
using NeverTranslateNS;
using System;
using System.Windows.Input;
using Prism.Commands;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;

namespace IdentityIntegration.ViewModels
{
    public class OfflineActivationViewModel : ReusableDialogViewModel
    {
        private readonly Func<bool> _confirmCancellation;
        private string _activationCertificateRequest;
        private string _licenseCertificateFromWeb;

        public string ActivationCertificateRequest
        {
            get => _activationCertificateRequest;

            set => SetProperty(ref _activationCertificateRequest, value);
        }

        public string ActivationUrl { get; }

        public string LicenseCertificateFromWeb
        {
            get => _licenseCertificateFromWeb;

            set
            {
                // Changing the certificate makes the primary command re-evaluate
                // PrimaryButtonCanClick. The cast requires PrimaryButtonCommand to be a Prism
                // DelegateCommandBase.
                SetProperty(ref _licenseCertificateFromWeb, value);
                ((DelegateCommandBase)PrimaryButtonCommand).RaiseCanExecuteChanged();
            }
        }

        public ICommand SaveAsCommand { get; }

        public OfflineActivationViewModel(ICommand saveAsCommand, Func<bool> confirmCancellation)
        {
            SaveAsCommand = saveAsCommand ?? throw new ArgumentNullException(nameof(saveAsCommand));
            _confirmCancellation = confirmCancellation ?? throw new ArgumentNullException(nameof(confirmCancellation));

            ActivationUrl = Resources.IDS_Licensing_OfflineActivation_Url;

            // Only the primary and secondary buttons are shown, with no checkbox or window close
            // button, so leaving the dialog goes through Register or the confirmed Exit path.
            ShowCheckbox = false;
            ShowThirdActionButton = false;
            ShowWindowCloseButton = false;

            PrimaryButtonText = Resources.IDS_License_Register;
            SecondaryButtonText = Resources.IDS_Exit;
        }

        protected override bool PrimaryButtonCanClick()
        {
            return !string.IsNullOrEmpty(LicenseCertificateFromWeb);
        }

        protected override void SecondaryButtonHandler()
        {
            // A true answer from the confirmation keeps the dialog as it is; only false lets the
            // base secondary handling run.
            if (!_confirmCancellation())
            {
                    base.SecondaryButtonHandler();
            }
        }
    }
}
