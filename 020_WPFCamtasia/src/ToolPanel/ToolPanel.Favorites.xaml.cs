namespace WPFCamtasia.ToolPanel
{
    /// <summary>
    /// Favorites rhs tool panel elements / controls.
    /// </summary>
    public partial class ToolPanelFavorites
    {
        /// <summary>
        /// Constructor
        /// </summary>        
        public ToolPanelFavorites()
        {
            // Builds the favourites tab's visual tree from its XAML.
            InitializeComponent();
        }
    }
}
