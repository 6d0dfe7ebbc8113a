/*
 * Code-behind for a Grid-based drop-down whose layout is defined in XAML.
 */
using System.Windows.Controls;

namespace WPFCamtasia.Library
{
    public partial class LibraryDropDown : Grid
    {
        
        public LibraryDropDown()
        {
            InitializeComponent();
        }
    }
}
