using System.Windows.Controls;

namespace WPFPropertiesPanel.CursorPath
{
    public partial class CursorImportButton : Button
    {
        /// <summary>
        /// View only; layout lives in XAML.
        /// </summary>
        public CursorImportButton()
        {
            InitializeComponent();
        }
    }
}
