/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content; no other
 * behavior is defined here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace WPFCamtasia.ToolPanel
{
    /// <summary> Interaction logic for ToolBarReorderable.xaml </summary>
    public partial class ToolBarReorderable : UserControl
    {
        public ToolBarReorderable()
        {
            InitializeComponent();
        }
    }
}
