/*
 * Code-behind for a XAML context menu; it only loads the menu's markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interaction logic for LibraryContextMenu.xaml
    /// </summary>
    public partial class LibraryContextMenu : ContextMenu
    {
        public LibraryContextMenu()
        {
            InitializeComponent();
        }
    }
}
