/*
 * Code-behind for the Library's empty-state view, whose content is defined in XAML.
 */
using System.Windows.Controls;

namespace WPFCamtasia.Library
{
    public partial class LibraryEmptyView : UserControl
    {
        
        public LibraryEmptyView()
        {
            InitializeComponent();
        }
    }
}
