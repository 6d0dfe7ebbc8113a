/*
 * Code-behind for a Button subclass; its content is built from XAML by InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI.Media
{
    [ExcludeFromCodeCoverage]
    public partial class ModifyRevMediaButtonContent : Button
    {
        public ModifyRevMediaButtonContent()
        {
            InitializeComponent();
        }
    }

}
