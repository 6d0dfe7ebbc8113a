/*
 * Moves keyboard focus onto whichever tab the user selects in the animation tab control.
 */
namespace WPFCamtasia.ToolPanel
{
    using System.Windows.Controls;
    
    public partial class ToolPanelAnimation
    {
        public ToolPanelAnimation()
        {
            InitializeComponent();
            AnimationTabControl.SelectionChanged += OnTabSelectionChanged;
        }

        private void OnTabSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The pattern match skips any selection that is not a TabItem, including a null
            // selection.
            if (AnimationTabControl.SelectedItem is TabItem selectedTab)
            {
                WPFCommonFiles.UI.FocusController.FocusElement(selectedTab);
            }
        }    
    }
}
