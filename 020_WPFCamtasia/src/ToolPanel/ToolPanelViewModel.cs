using FeatureSwitching;
using WPFCamtasia.Accessibility;
using WPFCamtasia.Accessibility.AppElements;
using WPFCamtasia.Interfaces;
using WPFCamtasia.ViewModel;
using WPFCamtasia.Resources;
using WPFCommonControls.Interfaces;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Properties;
using WPFCommonFiles.UI;
using WPFCommonFiles.AppElements;

namespace WPFCamtasia.ToolPanel;

/// <summary>
/// Tells listeners which tool panel category's items changed; null when none is given.
/// </summary>
public class ToolItemsChangedEventArgs : EventArgs
{
    public ToolPanelCategory? ToolPanelCategory { get; set; }
}

/// <summary>
/// Names the category of a renamed tool item; null when none is given.
/// </summary>
public class ToolItemRenamedEventArgs : EventArgs
{
    public ToolPanelCategory? ToolPanelCategory { get; set; }
}
