using System.Windows.Controls;

namespace WPFCamtasia.ToolPanel;

/// <summary>
/// This is a Button with a special ControlTemplate that allows it to have
/// something drag-able on top of themself.
/// </summary>
public partial class CalloutItem : Button
{
  /// <summary>
  /// The drag-able content comes from the control template in the markup, not from code here.
  /// </summary>
  public CalloutItem()
  {
    InitializeComponent();
  }
}
