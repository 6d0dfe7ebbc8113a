/*
 * Dialog content that loads its XAML and then sets ViewModel to the view model passed in.
 */
using WPFCamtasia.ViewModel;
using WPFCommonFiles.CustomControls;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.ToolPanel
{
	public partial class MediaPropertiesDialog : ReusableDialogContent
	{
		public MediaPropertiesDialog(MediaPropertiesViewModel viewModel)
		{
			InitializeComponent();
			ViewModel = viewModel;
		}
	}
}
