/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Theming.UI
{
    /// <summary>
    /// Interaction logic for AnnotationBackgroundColorControl.xaml
    /// </summary>
    public partial class AnnotationBackgroundColorControl : UserControl
    {
        public AnnotationBackgroundColorControl()
        {
            InitializeComponent();
        }
    }
}
