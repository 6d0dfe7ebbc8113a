/*
 * Code-behind for the library search box control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WPFCamtasia.Library
{
    public partial class LibrarySearchBox : UserControl
    {
        public LibrarySearchBox()
        {
            InitializeComponent();
        }
    }
}
