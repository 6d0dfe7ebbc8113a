namespace WPFCamtasia.ToolPanel;

/// <summary>
/// This panel is the container for the captions tool.
/// </summary>
public partial class CaptionPanel
{
  /// <summary>
  /// The visible part is switched by visual states for caption presence, file drag-over and sync
  /// mode.
  /// </summary>
  public CaptionPanel()
  {
    InitializeComponent();
  }
}
