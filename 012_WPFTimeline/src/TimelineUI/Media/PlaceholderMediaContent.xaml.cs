/*
 * Code-behind for a UserControl; the constructor only loads the content declared in XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class PlaceholderMediaContent : UserControl
    {
        public PlaceholderMediaContent()
        {
            InitializeComponent();
        }
    }

}
