using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.DownloadAssets;

/// <summary>
/// Interaction logic for DownloadsListButton.xaml
/// </summary>
public partial class DownloadsListButton: ToggleButton
{
  /// <summary>
  /// Builds the toggle button from its XAML.
  /// </summary>
  public DownloadsListButton()
  {
    InitializeComponent();
  }
}
