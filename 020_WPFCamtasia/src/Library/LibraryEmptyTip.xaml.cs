using System.Windows.Controls;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interaction logic for LibraryEmptyTip.xaml
    /// </summary>
    public partial class LibraryEmptyTip : UserControl
    {
        public LibraryEmptyTip()
        {
            // Loads the XAML; named elements such as EmptyUserLibraryGlyph exist only afterwards.
            InitializeComponent();
        }
    }
}
