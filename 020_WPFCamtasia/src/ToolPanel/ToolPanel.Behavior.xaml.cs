namespace WPFCamtasia.ToolPanel
{
    /// <summary>
    /// Behavior rhs tool panel elements / controls.
    /// </summary>    
    public partial class ToolPanelBehavior
    {
        /// <summary>
        /// Constructor
        /// </summary>        
        public ToolPanelBehavior()
        {
            // Builds the behaviour tab's visual tree from its XAML.
            InitializeComponent();
        }
    }
}
