/*
 * Code-behind for a Grid subclass; all of its children and bindings are declared in its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class TransitionsMediaContent : Grid
    {
        public TransitionsMediaContent()
        {
            InitializeComponent();
        }
    }

}
