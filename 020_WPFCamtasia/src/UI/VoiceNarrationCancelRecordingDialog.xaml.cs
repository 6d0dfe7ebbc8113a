/*
 * Hosts the voice narration cancel dialog content and gives it a
 * VoiceNarrationCancelRecordingDialogViewModel before InitializeComponent builds the XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCamtasia.ViewModel;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.UI
{
	/// <summary>
	/// Interaction logic for VoiceNarrationCancelRecordingDialog.xaml
	/// </summary>
	public partial class VoiceNarrationCancelRecordingDialog : ReusableDialogContent
	{
		public VoiceNarrationCancelRecordingDialog()
		{
			ViewModel = new VoiceNarrationCancelRecordingDialogViewModel();
			InitializeComponent();
		}
	}
}
