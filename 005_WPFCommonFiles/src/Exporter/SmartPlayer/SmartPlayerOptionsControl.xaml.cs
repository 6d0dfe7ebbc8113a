using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    /// <summary>
    /// Interaction logic for SmartPlayerOptionsControl.xaml
    /// </summary>
    public partial class SmartPlayerOptionsControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// No logic here; the markup binds the player options.
        /// </summary>
        public SmartPlayerOptionsControl()
        {
            InitializeComponent();
        }
    }
}
