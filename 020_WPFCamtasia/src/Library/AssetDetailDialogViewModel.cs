/*
 * Supplies the header, a single OK button and a localized type label for a dialog showing one
 * asset's properties. The header formats the asset's item name into the title resource string.
 */
using WPFCommonFiles.Library;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Library
{
	public class AssetDetailDialogViewModel : ReusableDialogViewModel
	{
		public AssetViewModel AssetVM { get; set; }

		public AssetDetailDialogViewModel(AssetViewModel assetViewModel)
		{
			HeaderText = string.Format(Resources.IDS_Media_Properties_Dialog_Title, assetViewModel.ItemName);
			ShowHelpButton = false;
			ShowPrimaryActionButton = true;
			ShowSecondaryActionButton = false;
			PrimaryButtonText = Resources.IDS_OK;

			AssetVM = assetViewModel;
		}

		/// <summary>
		/// Recomputed from AssetVM.AssetType on every read, with no cached value.
		/// </summary>
		public string AssetTypeStr => GetAssetTypeString();

		private string GetAssetTypeString()
		{
			// Multimedia and visual-group assets share the group label, and annotations show the
			// callout label. Any type not listed here yields an empty string.
			switch (AssetVM.AssetType)
			{
				case InteropDependencies.AssetLibrary.AssetType.AssetType_Unknown:
					return Resources.IDS_Asset_Type_Unknown;
				case InteropDependencies.AssetLibrary.AssetType.AssetType_Video:
					return Resources.IDS_Asset_Type_Video;
				case InteropDependencies.AssetLibrary.AssetType.AssetType_Audio:
					return Resources.IDS_Asset_Type_Audio;
				case InteropDependencies.AssetLibrary.AssetType.AssetType_Image:
					return Resources.IDS_Asset_Type_Image;
				case InteropDependencies.AssetLibrary.AssetType.AssetType_Annotation:
					return Resources.IDS_Asset_Type_Callout;
				case InteropDependencies.AssetLibrary.AssetType.AssetType_Multimedia:
					return Resources.IDS_Asset_Type_Group;
				case InteropDependencies.AssetLibrary.AssetType.AssetType_VisualGroup:
					return Resources.IDS_Asset_Type_Group;
				default:
					return string.Empty;
			}
		}
	}
}
