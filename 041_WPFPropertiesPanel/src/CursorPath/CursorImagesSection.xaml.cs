using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorPath
{
    public partial class CursorImagesSection : UserControl
    {
        /// <summary>
        /// View only; layout lives in XAML.
        /// </summary>
        public CursorImagesSection()
        {
            InitializeComponent();
        }
    }
}
