/*
 * Code-behind for a UserControl with no logic of its own; InitializeComponent builds everything
 * from the XAML markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using WPFTimeline.CustomControls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class WaveformMediaContent : UserControl
    {
        public WaveformMediaContent()
        {
            InitializeComponent();
        }
    }

}
