/*
 * Panel view model shown while blocking applications are running; it holds the flag set of running
 * applications and picks the body text from it.
 */
using CSBA.DataTypes;
using CSBA.Interfaces;
using CSBA.Properties;

namespace CSBA.ViewModel
{
    public class CSIsRunningViewModel : PanelViewModelBase
    {
        public CSIsRunningViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher) : base(bootstrapper, installStateSwitcher)
        {
        }

        private RunningApplication _eBlockingApplications;

        public RunningApplication BlockingApplications
        {
            get => _eBlockingApplications;
            set => SetProperty(ref _eBlockingApplications, value);
        }

        public string CSRunningText
        {
            // Flag test: if PPTAddin is among the set bits (for example, PPTAddin combined with
            // another flag), the add-in text wins. Any set without it gets the other text.
            get => ((BlockingApplications & RunningApplication.PPTAddin) == RunningApplication.PPTAddin)
                ? Resources.PPTAddinInUseDialog_BodyTextBlock
                : Resources.CamtasiaInUseDialog_BodyTextBlock;
        }
    }
}
