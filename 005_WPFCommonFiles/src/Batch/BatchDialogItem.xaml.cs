/*
 * Code-behind for a batch dialog item control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WPFCommonFiles.Batch
{
    public partial class BatchDialogItem : UserControl
    {
        public BatchDialogItem()
        {
            InitializeComponent();
        }
    }
}
