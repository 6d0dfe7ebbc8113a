/*
 * Code-behind for the sub-header notification view; it only loads the content defined in XAML.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.Notifications
{
    /// <summary>
    /// Interaction logic for SubHeaderNotificationControl.xaml
    /// </summary>
    public partial class SubHeaderNotificationControl : UserControl
    {
        public SubHeaderNotificationControl()
        {
            InitializeComponent();
        }
    }
}
