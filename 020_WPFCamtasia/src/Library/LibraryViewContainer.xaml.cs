using System.Windows.Controls;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interaction logic for LibraryViewContainer.xaml
    /// </summary>
    public partial class LibraryViewContainer : UserControl
    {
        /// <summary>
        /// Holds the default list, search results list and empty view in one grid cell.
        /// </summary>
        public LibraryViewContainer()
        {
            InitializeComponent();
        }
    }
}
