/*
 * Code-behind for a UserControl; the constructor only loads its XAML-defined content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class CursorMediaContent : UserControl
    {
        public CursorMediaContent()
        {
            InitializeComponent();
        }
    }

}
