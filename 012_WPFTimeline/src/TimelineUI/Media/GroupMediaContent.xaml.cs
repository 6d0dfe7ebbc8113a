/*
 * Code-behind for a UserControl whose visual content is defined entirely in its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class GroupMediaContent : UserControl
    {
        public GroupMediaContent()
        {
            InitializeComponent();
        }
    }

}
