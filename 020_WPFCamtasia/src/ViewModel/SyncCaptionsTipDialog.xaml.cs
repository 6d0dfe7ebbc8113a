using InteropDependencies.ApplicationInfo;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// The tip shown before captions are synced: the three sync steps and a "don't show again" box.
    /// </summary>
    public partial class SyncCaptionsTipDialog : ReusableDialogContent
    {
        public SyncCaptionsTipDialog(IProgramInfoGate programInfoGate)
        {
            ViewModel = new SyncCaptionsTipDialogViewModel(programInfoGate);
            InitializeComponent();
        }
    }
}
