/*
 * Sets up the reusable dialog as a simple properties viewer with only an OK button and no help
 * button. The title is formatted from the item name, and the body is the properties text, which
 * raises change notifications when it is replaced.
 */
using WPFSharedFiles.Dialogs;
using WPFElementsRes.Properties;

namespace WPFCamtasia.ViewModel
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
            get { return _itemProperties; }
            set { SetProperty(ref _itemProperties, value); }
        }
    }
}
