/*
 * Sets up a properties dialog for one media item with only an OK button. The title is formatted
 * with the item's name, and the properties text can be replaced later with change notification.
 */
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.ViewModel;

public class MediaPropertiesViewModel : ReusableDialogViewModel
{
    public MediaPropertiesViewModel(string itemName, string itemProperties)
    {
        // The item name fills the placeholder in the localized title format.
        this.HeaderText = string.Format(WPFElementsRes.Properties.Resources.IDS_Media_Properties_Dialog_Title, itemName);
        this.ShowHelpButton = false;
        this.ShowPrimaryActionButton = true;
        this.ShowSecondaryActionButton = false;
        this.PrimaryButtonText = Resources.IDS_OK;
        this.ItemProperties = itemProperties;
    }

    private string _itemProperties;
    public string ItemProperties
    {
        get => _itemProperties;
        set => SetProperty(ref _itemProperties, value);
    }
}
