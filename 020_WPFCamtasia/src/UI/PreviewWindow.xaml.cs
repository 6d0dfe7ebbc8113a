/*
 * Code-behind for the preview window; its constructor only loads the window's markup-defined
 * content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.UI
{
    public partial class PreviewWindow
    {
        public PreviewWindow()
        {
            InitializeComponent();
        }
    }
}
