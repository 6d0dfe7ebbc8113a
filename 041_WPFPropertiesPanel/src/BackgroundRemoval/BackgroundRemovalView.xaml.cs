/*
 * WPF user control code-behind whose constructor only loads the control's XAML-defined layout.
 */
using System.Windows.Controls;

namespace WPFPropertiesPanel.BackgroundRemoval
{
    public partial class BackgroundRemovalView : UserControl
    {
        public BackgroundRemovalView()
        {
            InitializeComponent();
        }
    }
}
