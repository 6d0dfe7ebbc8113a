namespace WPFCamtasia.ToolPanel
{
    public partial class ToolPanelCallout
    {
        /// <summary>
        /// Constructor for callout window
        /// </summary>        
        public ToolPanelCallout()
        {
            // Builds the callout tab grids declared in XAML.
            InitializeComponent();
        }
    }
}
