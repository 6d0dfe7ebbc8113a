/*
 * Code-behind for a UserControl whose content is loaded from its XAML by InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class AudioPointsMediaContent : UserControl
    {
        public AudioPointsMediaContent()
        {
            InitializeComponent();
        }

    }

}
