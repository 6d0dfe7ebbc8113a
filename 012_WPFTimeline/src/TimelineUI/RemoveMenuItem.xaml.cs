using System.Windows.Controls;
using WPFCommonControls;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for RemoveMenuItem.xaml
    /// </summary>
    public partial class RemoveMenuItem: MenuItem
    {
        /// <summary>
        /// Only loads the markup; the menu item's content is defined there.
        /// </summary>
        public RemoveMenuItem()
        {
            InitializeComponent();
        }
    }
}
