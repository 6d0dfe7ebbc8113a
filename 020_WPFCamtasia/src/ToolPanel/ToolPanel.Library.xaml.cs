using System.Windows.Controls;

namespace WPFCamtasia.ToolPanel
{
    /// <summary>
    /// Library rhs tool panel elements / controls.
    /// </summary>
    public partial class ToolPanelLibrary
    {
        /// <summary>
        /// Constructor.
        /// </summary>        
        public ToolPanelLibrary()
        {
            // Builds the library tab's visual tree from its XAML.
            InitializeComponent();
        }
    }
}
