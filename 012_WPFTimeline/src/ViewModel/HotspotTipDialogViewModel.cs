using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFTimeline.ViewModel;

/// <summary>
/// View model for the dialog letting users know what hotspots are.
/// </summary>
internal class HotspotTipDialogViewModel : ReusableDialogViewModel
{
    /// <summary>
    /// HotspotTipDialogViewModel constructor
    /// </summary>
    public HotspotTipDialogViewModel()
    {
        // Shows a single OK button plus a "don't show again" checkbox.
        HeaderText = Resources.IDS_Hotspot;
        ShowSecondaryActionButton = false;
        ShowCheckbox = true;
        CheckboxText = Resources.IDS_DontShowAgain;
        PrimaryButtonText = Resources.IDS_OK;
    }
}
