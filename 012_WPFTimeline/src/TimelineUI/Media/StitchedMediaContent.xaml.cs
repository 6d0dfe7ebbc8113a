/*
 * Code-behind for a UserControl whose content is loaded from XAML by InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class StitchedMediaContent : UserControl
    {
        public StitchedMediaContent()
        {
            InitializeComponent();
        }
    }

}
