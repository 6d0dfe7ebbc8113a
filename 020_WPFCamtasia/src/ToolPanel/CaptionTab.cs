/*
 * Caption tabs, with ClosedCaption at 0 and DynamicCaption at 1.
 */
namespace WPFCamtasia.ToolPanel
{
    public enum CaptionTab
    {
        ClosedCaption = 0,
        DynamicCaption
    }
}
