/*
 * Contract for first checking and then showing the hotspot tip dialog.
 */
namespace WPFTimeline.Hotspots
{
    public interface IHotspotTipDialogDisplayer
    {
        bool ShouldShowHotspotTipDialog(string effectModelName);
        void ShowHotspotTipDialog();
    }
}
