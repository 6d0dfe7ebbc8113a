/*
 * Code-behind for a tool tip that only loads its markup.
 */
namespace WPFCamtasia.ToolPanel;

public partial class BinItemToolTip
{
  public BinItemToolTip()
  {
    InitializeComponent();
  }
}
