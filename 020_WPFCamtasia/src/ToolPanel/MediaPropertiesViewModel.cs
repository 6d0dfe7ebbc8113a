/*
 * View model for a modal properties dialog that shows one media item's property text. The
 * constructor sets a title formatted with the item name, hides the help and secondary buttons, and
 * shows only an OK primary button.
 */
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;

namespace WPFCamtasia.ToolPanel
{
    public class MediaPropertiesViewModel : ReusableDialogViewModel
    {
        private string _itemProperties;

        public MediaPropertiesViewModel(string itemName, string itemProperties)
        {
            HeaderText = string.Format(Resources.IDS_Media_Properties_Dialog_Title, itemName);
            ShowHelpButton = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = false;
            PrimaryButtonText = Resources.IDS_OK;
            ItemProperties = itemProperties;
        }

        public string ItemProperties
        {
            get => _itemProperties;
            set => SetProperty(ref _itemProperties, value);
        }
    }
}
