/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for TimelineSnaplines.xaml
    /// </summary>
    public partial class TimelineSnaplines : UserControl
    {
        public TimelineSnaplines()
        {
            InitializeComponent();
        }
    }
}
