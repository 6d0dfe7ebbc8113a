/*
 * Code-behind for a Button subclass whose content and look are loaded from its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class GroupOpenButtonContent : Button
    {
        public GroupOpenButtonContent()
        {
            InitializeComponent();
        }
    }

}
