/*
 * Code-behind that creates the asset properties view model before loading the XAML.
 */
using WPFCommonFiles.Library;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Library
{
	public partial class AssetDetailDialog : ReusableDialogContent
	{
		public AssetDetailDialog(AssetViewModel assetViewModel)
		{
			ViewModel = new AssetDetailDialogViewModel(assetViewModel);
			InitializeComponent();
		}
	}
}
