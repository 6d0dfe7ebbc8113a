using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.UI
{
    /// <summary>
    /// The popup that shows an onboarding tooltip; ToolTipPopupStaysOpenBehavior keeps it open
    /// while the mouse is over it.
    /// </summary>
    public class TooltipPopup : Popup
    {
    }
}
