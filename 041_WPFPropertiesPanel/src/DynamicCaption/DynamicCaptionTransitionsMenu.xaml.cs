/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.DynamicCaption
{
  /// <summary>
  /// Interaction logic for DynamicCaptionTransitionsMenu.xaml
  /// </summary>
  public partial class DynamicCaptionTransitionsMenu : UserControl
  {
    public DynamicCaptionTransitionsMenu()
    {
      InitializeComponent();
    }
  }
}
