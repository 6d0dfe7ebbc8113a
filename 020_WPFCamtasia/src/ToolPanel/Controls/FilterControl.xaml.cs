/*
 * Code-behind for the filter control; its constructor only loads the XAML markup.
 */
namespace WPFCamtasia.ToolPanel.Controls
{
    public partial class FilterControl
    {
        public FilterControl()
        {
            InitializeComponent();
        }
    }
}
