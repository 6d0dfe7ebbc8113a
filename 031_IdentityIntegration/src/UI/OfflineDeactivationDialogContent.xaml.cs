/*
 * Dialog content for offline license deactivation that builds its view model and hands it the
 * file-writing, message and confirmation callbacks as plain delegates. The constructor wires
 * everything and sets the data context, and the public ShowDialog then hosts this content modally
 * over the application's main window.
 */
using System.Windows;
using System.Windows.Controls;
using IdentityIntegration.UI;
using IdentityIntegration.ViewModels;
using InteropDependencies.Registration;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace IdentityIntegration.UI
{
	public partial class OfflineDeactivationDialogContent : ReusableDialogContent
	{
		private readonly OfflineDeactivationViewModel _viewModel;

		public OfflineDeactivationDialogContent(IDeactivateOfflineGate deactiveOfflineGate)
		{
			InitializeComponent();

			// Method group conversion turns File.WriteAllText into the delegate, so the save
			// command writes through an injectable function.
			WriteAllTextFunction writeAllText = System.IO.File.WriteAllText;
			// The ShowDialog passed here resolves to the private (string, MessageBoxContentImage)
			// overload, the only one that fits the command's message callback.
			var saveAsCommand = new SaveAsCommand(new SaveFileDialogWrapper(), writeAllText, ShowDialog);
			// Confirmation is passed as a callback, so the view model can ask the user without
			// creating any window itself.
			_viewModel = new OfflineDeactivationViewModel(saveAsCommand, deactiveOfflineGate, ShowConfirmationDialog);

			DataContext = _viewModel;
		}

		/// <summary>
		/// Shows a modal message with an empty title and the given image.
		/// </summary>
		private void ShowDialog(string message, MessageBoxContentImage image)
		{
			var dialogWrapper = new ReusableDialogWrapper();
			dialogWrapper.ShowModal(string.Empty, message, image);
		}

		/// <summary>
		/// Returns whatever the modal confirmation reports, owned by the main window; the product
		/// name fills both format strings.
		/// </summary>
		private bool ShowConfirmationDialog() 
		{
			var message = string.Format(WPFElementsRes.Properties.Resources.IDS_License_Deactivation_Confirmation, "Camtasia Editor");
			var header = string.Format(WPFElementsRes.Properties.Resources.IDS_License_Deactivate_Header, "Camtasia Editor");

			var viewModel = new ConfirmationDialogViewModel(message, WPFElementsRes.Properties.Resources.IDS_License_Deactivate, WPFElementsRes.Properties.Resources.IDS_Cancel, header);
			var reusableDialogWrapper = new ReusableDialogWrapper();
			return reusableDialogWrapper.ShowModalConfirmationDialog(viewModel, Application.Current.MainWindow);
		}

		/// <summary>
		/// Wraps this content in a ReusableDialog centered on the main window and blocks until it
		/// closes.
		/// </summary>
		public void ShowDialog()
		{
			var dialog = new ReusableDialog(this);
			dialog.Owner = Application.Current.MainWindow;
			dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			dialog.ShowDialog();
		}
	}
}
