/*
 * Code-behind for the media matte section view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.VisualEffects
{
  public partial class MediaMatteSection : UserControl
  {
    public MediaMatteSection()
    {
      InitializeComponent();
    }
  }
}
