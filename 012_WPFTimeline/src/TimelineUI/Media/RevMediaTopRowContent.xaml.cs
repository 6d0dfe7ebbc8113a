/*
 * Code-behind for a StackPanel subclass whose children are declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    public partial class RevMediaTopRowContent : StackPanel
    {
        public RevMediaTopRowContent()
        {
            InitializeComponent();
        }
    }

}
