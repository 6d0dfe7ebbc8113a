using System.Windows.Controls;

namespace WPFCamtasia.ToolPanel
{
    /// <summary>
    /// Container for the RHS tool panel elements.
    /// </summary>
    public partial class ToolPanelContainer
    {
        /// <summary>
        /// Constructor for RHS tool panel container.
        /// </summary>
        public ToolPanelContainer()
        {
            // Builds the container whose ViewContainer grid hosts the tool panel views.
            InitializeComponent();
        }
    }
}
