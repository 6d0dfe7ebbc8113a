/*
 * Hosts the offline activation view model in a reusable dialog and returns what the user did. The
 * constructor builds a SaveAsCommand from a save-file dialog wrapper, File.WriteAllText and the
 * private message overload of ShowDialog. It also gives the view model ShowConfirmationDialog as
 * its cancel confirmation. Call SetParentWindow before ShowDialog to get a specific owner;
 * otherwise both the dialog and the confirmation fall back to the application's main window.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using IdentityIntegration.ViewModels;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;

namespace IdentityIntegration.UI
{
    /// <summary>
    /// Interaction logic for OfflineActivationDialogContent.xaml
    /// </summary>
    public partial class OfflineActivationDialogContent : ReusableDialogContent
    {
        private readonly OfflineActivationViewModel _viewModel;
        private Window _parentWindow;

        public OfflineActivationDialogContent(string activationCertificateRequest)
        {
            InitializeComponent();
            // The private ShowDialog(string, image) overload reports errors when saving the
            // certificate request fails.
            var saveAsCommand = new SaveAsCommand(new SaveFileDialogWrapper(), File.WriteAllText, ShowDialog);
            _viewModel = new OfflineActivationViewModel(saveAsCommand, ShowConfirmationDialog)
            {
				ActivationCertificateRequest = activationCertificateRequest,
			};

			DataContext = _viewModel;
        }

        private void ShowDialog(string message, MessageBoxContentImage image)
        {
            var wrapper = new ReusableDialogWrapper();
            wrapper.ShowModal(string.Empty, message, image);
        }

        private bool ShowConfirmationDialog()
        {
            string confirmationMessage = string.Format(WPFElementsRes.Properties.Resources.IDS_License_Offline_Activation_Cancel_Confirmation, "Camtasia Editor");
            var confirmationViewModel = new ConfirmationDialogViewModel(confirmationMessage, WPFElementsRes.Properties.Resources.IDS_Continue, WPFElementsRes.Properties.Resources.IDS_Exit, "Camtasia Editor");
            var wrapper = new ReusableDialogWrapper();
            // The wrapper's answer is returned unchanged, and the view model acts on it to decide
            // whether Exit proceeds.
            return wrapper.ShowModalConfirmationDialog(confirmationViewModel, GetParentWindow());
        }

        public OfflineActivationDialogResult ShowDialog()
        {
            var dialog = new ReusableDialog(this)
            {
                Owner = GetParentWindow(),
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            // A null result from the window's ShowDialog counts as not confirmed. The view model's
            // certificate text is returned in either case.
            return new OfflineActivationDialogResult(dialog.ShowDialog() ?? false, _viewModel.LicenseCertificateFromWeb);
        }

        public void SetParentWindow(Window owner)
        {
            _parentWindow = owner;
        }

        private Window GetParentWindow()
        {
            if (_parentWindow != null) return _parentWindow;
            // When no owner has been set, Application.Current.MainWindow is used.
            return Application.Current.MainWindow;
        }
    }

    /// <summary>
    /// Immutable outcome of the dialog: DialogResult is true when the user confirmed, and
    /// LicenseCertificateFromWeb holds the pasted certificate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OfflineActivationDialogResult
    {
        public bool DialogResult { get; }
        public string LicenseCertificateFromWeb { get;  }

        public OfflineActivationDialogResult(bool dialogResult, string licenseCertificateFromWeb)
        {
            DialogResult = dialogResult;
            LicenseCertificateFromWeb = licenseCertificateFromWeb;
        }
    }
}
