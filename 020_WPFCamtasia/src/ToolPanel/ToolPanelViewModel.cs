/*
 * Event argument types that carry the tool panel category involved when tool items change or an
 * item is renamed. The category may be null.
 */
using FeatureSwitching;
using WPFCamtasia.Interfaces;
using WPFCamtasia.ViewModel;
using WPFCommonControls.Interfaces;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.UI;

namespace WPFCamtasia.ToolPanel;

public class ToolItemsChangedEventArgs : EventArgs
{
    public ToolPanelCategory? ToolPanelCategory { get; set; }
}

public class ToolItemRenamedEventArgs : EventArgs
{
    public ToolPanelCategory? ToolPanelCategory { get; set; }
}
