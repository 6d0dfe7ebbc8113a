/*
 * Shows the modal dialogs for the external-app link: an unlink confirmation dialog, and warning
 * and error message boxes whose text comes from resource format strings. The unlink dialog is kept
 * in a field only while it is open. During that time CloseAudiateUnlinkDialog can close it, and
 * message boxes use it as their owner whenever it is the active window; otherwise they are owned
 * by the application main window. ShowDialogForResult turns a result status into one of the error
 * messages, or into nothing on success.
 */
using InteropDependencies.AudiateIntegration;
using InteropDependencies.ExternalWebAccess;
using System;
using System.Windows;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Audiate
{
	public class AudiateDialogDisplayer : IAudiateDialogDisplayer
	{
		private readonly IUrlLauncherGate _urlLauncherGate;

		private readonly IReusableDialogFactory _reusableDialogFactory;

		/// <summary>
		/// Non-null only while ShowAudiateUnlinkDialog is showing the dialog; it is cleared as soon
		/// as the modal call returns.
		/// </summary>
		private ReusableDialog _audiateReusableUnlinkDialog;

		public AudiateDialogDisplayer(IUrlLauncherGate urlLauncherGate, IReusableDialogFactory dialogFactory)
		{
			_urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException("urlLauncherGate");
			_reusableDialogFactory = dialogFactory ?? throw new ArgumentNullException("dialogFactory");
		}

		/// <summary>
		/// A call made while the dialog is already open returns true at once and shows no second
		/// dialog. Otherwise ShowDialog blocks until the dialog closes, and the view model's
		/// DialogResult decides the return value; a null result, such as closing without a choice,
		/// becomes false.
		/// </summary>
		public bool ShowAudiateUnlinkDialog(bool openedLinkedProject)
		{
			if (_audiateReusableUnlinkDialog != null)
			{
				return true;
			}
			AudiateUnlinkDialog audiateUnlinkDialog = _reusableDialogFactory.Create<AudiateUnlinkDialog>();
			AudiateUnlinkDialogViewModel audiateUnlinkDialogViewModel = audiateUnlinkDialog.ViewModel as AudiateUnlinkDialogViewModel;
			_audiateReusableUnlinkDialog = ReusableDialog.CreateReusableDialog(audiateUnlinkDialog, Application.Current.MainWindow, false, WindowStartupLocation.CenterOwner);
			// The timer must be started before ShowDialog, because ShowDialog does not return
			// until the dialog is closed.
			audiateUnlinkDialogViewModel.StartDisableTimerIfNecessary(openedLinkedProject);
			_ = _audiateReusableUnlinkDialog.ShowDialog();
			bool? dialogResult = _audiateReusableUnlinkDialog.ViewModel.DialogResult;
			_audiateReusableUnlinkDialog = null;
			return dialogResult.GetValueOrDefault();
		}

		/// <summary>
		/// Does nothing when no unlink dialog is open. Closing it ends the blocking ShowDialog
		/// above, which then reads whatever DialogResult the view model holds.
		/// </summary>
		public void CloseAudiateUnlinkDialog()
		{
			_audiateReusableUnlinkDialog?.Close();
		}

		public void ShowMissingProjectWarningDialog()
		{
			ShowWarningDialog(string.Format(Resources.IDS_Audiate_Missing_Project, "Camtasia Editor"));
		}

		private void ShowWarningDialog(string message)
		{
			ReusableDialog.ShowModal(new MessageBoxContent(Header, message, MessageBoxContentImage.Warning), OwnerWindow, false, WindowStartupLocation.CenterOwner);
		}

		/// <summary>
		/// While the unlink dialog is the active window, message boxes are owned by it so they open
		/// centred over it; in every other case the main window is the owner.
		/// </summary>
		private Window OwnerWindow
		{
			get
			{
				if (_audiateReusableUnlinkDialog == null || !_audiateReusableUnlinkDialog.IsActive)
				{
					return Application.Current.MainWindow;
				}
				return _audiateReusableUnlinkDialog;
			}
		}

		private string Header => string.Format(Resources.IDS_Audiate_Sync_Header, "Camtasia Editor", "Audiate");

		private void ShowErrorDialog(string message)
		{
			ReusableDialog.ShowModal(new MessageBoxContent(Header, message, MessageBoxContentImage.Error), OwnerWindow, false, WindowStartupLocation.CenterOwner);
		}

		public void ShowAudiateLaunchErrorDialog()
		{
			// Unlike the other message boxes, this one is built with the URL launcher gate and is
			// given no OwnerWindow.
			ReusableDialog.ShowModal(new MessageBoxContent(_urlLauncherGate, string.Format(Resources.IDS_Audiate_Launch_Error, "Audiate"), MessageBoxContentImage.Error, true, false), false);
		}

		public void ShowGenericErrorDialog()
		{
			ShowErrorDialog(string.Format(Resources.IDS_Audiate_Generic_Error, "Camtasia Editor", "Audiate"));
		}

		public void ShowExportToAudiateError()
		{
			ShowErrorDialog(string.Format(Resources.IDS_Audiate_Cannot_Export_To, "Camtasia Editor", "Audiate"));
		}

		/// <summary>
		/// Success shows nothing. The three listed statuses get their own messages, and every other
		/// value, including Failure, falls through to the generic error.
		/// </summary>
		public void ShowDialogForResult(CAIResultStatus resultAfterApplying)
		{
			switch (resultAfterApplying)
			{
			case CAIResultStatus.ProjectFileMissing:
				ShowAudiateProjectFileMissingDialog();
				break;
			case CAIResultStatus.ProjectParsingError:
				ShowAudiateProjectParsingErrorDialog();
				break;
			case CAIResultStatus.ProjectInvalidWarning:
				ShowAudiateProjectInvalidWarningDialog();
				break;
			case CAIResultStatus.Success:
				break;
			default:
				ShowGenericErrorDialog();
				break;
			}
		}

		private void ShowAudiateProjectFileMissingDialog()
		{
			ShowErrorDialog(string.Format(Resources.IDS_AudiateProjectFileMissing, "Camtasia Editor", "Audiate"));
		}

		private void ShowAudiateProjectParsingErrorDialog()
		{
			ShowErrorDialog(string.Format(Resources.IDS_AudiateProjectParsingError, "Camtasia Editor", "Audiate"));
		}

		private void ShowAudiateProjectInvalidWarningDialog()
		{
			ShowErrorDialog(string.Format(Resources.IDS_AudiateProjectInvalidWarning, "Camtasia Editor", "Audiate"));
		}
	}
}
