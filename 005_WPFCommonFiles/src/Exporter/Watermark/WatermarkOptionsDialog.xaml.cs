/*
 * Hosts the watermark options layout as reusable dialog content and assigns the view model passed
 * in.
 */
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Exporter.Watermark
{
    /// <summary>
    /// Interaction logic for WatermarkOptionsDialog.xaml
    /// </summary>
    public partial class WatermarkOptionsDialog : ReusableDialogContent
    {
        public WatermarkOptionsDialog(WatermarkOptionsDialogViewModel vm)
        {
            InitializeComponent();
            ViewModel = vm;
        }
    }
}
