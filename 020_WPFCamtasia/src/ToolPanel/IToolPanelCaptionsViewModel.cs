/*
 * Exposes the current captions tab as a settable int index.
 */
namespace WPFCamtasia.ToolPanel
{
    public interface IToolPanelCaptionsViewModel
    {
        int CurrentTab { get; set; }
    }
}
