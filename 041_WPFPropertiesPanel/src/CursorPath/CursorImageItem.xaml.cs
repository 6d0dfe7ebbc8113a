using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorPath
{
    /// <summary>
    /// Interaction logic for CursorImageItem.xaml
    /// </summary>
    public partial class CursorImageItem : Button
    {
        /// <summary>
        /// Button view for one cursor image.
        /// </summary>
        public CursorImageItem()
        {
            InitializeComponent();
        }
    }
}
