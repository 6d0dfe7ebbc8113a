using System.Windows.Controls;

namespace WPFCamtasia.Batch
{
    /// <summary>
    /// Interaction logic for BatchItem.xaml
    /// </summary>
    public partial class BatchItem : UserControl
    {
        /// <summary>
        /// Code-behind for one row of the batch queue.
        /// </summary>
        public BatchItem()
        {
            InitializeComponent();
        }
    }
}
