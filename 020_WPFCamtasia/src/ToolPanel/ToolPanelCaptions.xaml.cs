/*
 * Moves focus to the tab that becomes selected in the caption tab control, ignoring selections
 * whose selected item is not a TabItem.
 */
using WPFCommonFiles.UI;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFCamtasia.ToolPanel
{
  public partial class ToolPanelCaptions : UserControl
  {
    public ToolPanelCaptions()
    {
      InitializeComponent();
      CaptionTabControl.SelectionChanged += OnTabSelectionChanged;
    }

    private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      if (((Selector)sender).SelectedItem is not TabItem tabItem)
      {
        return;
      }

      FocusController.FocusElement(tabItem);
    }
  }
}
