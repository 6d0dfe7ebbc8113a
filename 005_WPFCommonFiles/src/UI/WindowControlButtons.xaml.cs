/*
 * Code-behind for a user control; the constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

// ReSharper disable once CheckNamespace
namespace WPFCommonFiles.UI
{
    public partial class WindowControlButtons : UserControl
    {
        public WindowControlButtons()
        {
            InitializeComponent();
        }
    }
}
