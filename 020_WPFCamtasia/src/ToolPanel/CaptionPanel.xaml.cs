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

  /// <summary>
  /// The options toggle opens its menu below it, over the panel's view model; closing the menu
  /// releases the toggle.
  /// </summary>
  private void OnCaptionToolOptionsChecked(object sender, System.Windows.RoutedEventArgs e)
  {
    CaptionToolOptions.ContextMenu.DataContext = DataContext;
    CaptionToolOptions.ContextMenu.PlacementTarget = CaptionToolOptions;
    CaptionToolOptions.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
    CaptionToolOptions.ContextMenu.IsOpen = true;
  }

  private void OnCaptionToolOptionsClosed(object sender, System.Windows.RoutedEventArgs e)
  {
    CaptionToolOptions.IsChecked = false;
  }
}
