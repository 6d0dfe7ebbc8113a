/*
 * Code-behind for the PathEditSegment user control; its constructor only loads the XAML-defined
 * content through InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.PathEdit
{
    /// <summary>
    /// Interaction logic for PathEditSegment.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class PathEditSegment : UserControl
    {
        public PathEditSegment()
        {
            InitializeComponent();
        }
    }
}
