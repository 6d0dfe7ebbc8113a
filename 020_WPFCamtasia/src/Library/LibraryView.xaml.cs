using System.Windows.Controls;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interaction logic for LibraryView.xaml
    /// </summary>
    public partial class LibraryView : Grid
    {
        /// <summary>
        /// Builds the import toggle button and popup from the XAML.
        /// </summary>
        public LibraryView()
        {
            InitializeComponent();
        }
    }
}
