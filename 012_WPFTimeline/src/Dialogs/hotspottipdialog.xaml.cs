/*
 * Hotspot tip dialog content; the view model is created before the XAML layout is loaded.
 */
using WPFSharedFiles.Dialogs;
using WPFTimeline.ViewModel;

namespace WPFTimeline.Dialogs
{
    public partial class HotspotTipDialog : ReusableDialogContent
    {
        public HotspotTipDialog()
        {
            ViewModel = new HotspotTipDialogViewModel();
            InitializeComponent();
        }
    }
}
