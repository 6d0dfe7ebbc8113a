/*
 * Code-behind for a UserControl whose layout and bindings all come from its XAML markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class CaptionMediaContent : UserControl
    {
        public CaptionMediaContent()
        {
            InitializeComponent();
        }
    }

}
