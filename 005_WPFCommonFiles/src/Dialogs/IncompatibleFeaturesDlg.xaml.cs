/*
 * Dialog body that loads its XAML and binds to a view model built from the incompatible-features
 * event args, a URL launcher and a timeline.
 */
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Dialogs
{
    /// <summary>
    /// Interaction logic for IncompatibleFeaturesDlg.xaml
    /// </summary>
    public partial class IncompatibleFeaturesDlg : ReusableDialogContent
    {
        public IncompatibleFeaturesDlg(InteropDependencies.Project.IncompatibleFeaturesFoundEventArgs args,
                                    InteropDependencies.ExternalWebAccess.IUrlLauncherGate urlLauncherGate,
                                    WPFCommonFiles.Interfaces.ITimeline timelineGate)
        {
            InitializeComponent();
            DataContext = new IncompatibleFeaturesDlgViewModel(args, urlLauncherGate, timelineGate);
        }
    }   
}
