/*
 * Code-behind for a Grid subclass; the constructor only loads its XAML-defined children.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class MediaColorLabelContent : Grid
    {
        public MediaColorLabelContent()
        {
            InitializeComponent();
        }
    }
}
