/*
 * Context menu whose bindings resolve against the supplied view model, which is set before
 * InitializeComponent so the bindings see it as the XAML loads.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.Canvas
{
    /// <summary>
    /// Interaction logic for TextEditingContextMenu.xaml
    /// </summary>
    public partial class TextEditingContextMenu : ContextMenu
    {
        public TextEditingContextMenu(TextEditingContextMenuViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
