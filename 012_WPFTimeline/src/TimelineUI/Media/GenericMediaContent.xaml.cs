/*
 * Code-behind for a Grid subclass; the constructor only loads its XAML-defined children through
 * InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class GenericMediaContent : Grid
    {
        public GenericMediaContent()
        {
            InitializeComponent();
        }
    }
}
