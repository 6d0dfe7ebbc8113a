/*
 * Code-behind for a WPF user control whose constructor builds its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.DynamicCaption
{
    /// <summary>
    /// Interaction logic for DynamicCaptionProperties.xaml
    /// </summary>
    public partial class DynamicCaptionProperties : UserControl
    {
        public DynamicCaptionProperties()
        {
            // Creates the elements declared in the XAML; without this call the control would show
            // nothing.
            InitializeComponent();
        }
    }

}
