/*
 * Code-behind that only loads the tool items view's XAML.
 */
namespace WPFCommonFiles.Bridge
{
    public partial class BridgeViewToolItems
    {
        public BridgeViewToolItems()
        {
            InitializeComponent();
        }
    }
}
