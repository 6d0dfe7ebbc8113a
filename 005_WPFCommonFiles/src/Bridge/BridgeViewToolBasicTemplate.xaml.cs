/*
 * Code-behind that only loads the basic tool template's XAML.
 */
using System.Windows;

namespace WPFCommonFiles.Bridge
{
    public partial class BridgeViewToolBasicTemplate
    {
        public BridgeViewToolBasicTemplate()
        {
            InitializeComponent();
        }
    }
}
