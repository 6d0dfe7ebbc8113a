/*
 * Supplies the text for the panel shown when running software blocks the install. The
 * BlockingApplications flags pick which resource message is formatted with the product name.
 * Setting the flags also raises change notification for that text.
 */
using CamtasiaInstallerUI.DataTypes;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.Properties;

namespace CamtasiaInstallerUI.ViewModel
{
    public class CSIsRunningViewModel : PanelViewModelBase

    {
        public CSIsRunningViewModel(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher)
            : base(bootstrapper, installStateSwitcher)
        {
        }

        private RunningApplication _eBlockingApplications;
        public RunningApplication BlockingApplications
        {
            get => _eBlockingApplications;
            set
            {
                // The running-product text is read from the flags, so it is notified with them.
                if (SetProperty(ref _eBlockingApplications, value))
                {
                    OnPropertyChanged(nameof(CSRunningText));
                }
            }
        }

        public string CSRunningText
        {
            get
            {
                // This is a bit test. The add-in message is chosen whenever the PPTAddin bit is
                // set, alone or together with other bits. With no bits set, or only other bits,
                // the general in-use message is shown.
                if ((BlockingApplications & RunningApplication.PPTAddin) == RunningApplication.PPTAddin)
                {
                    return string.Format(Resources.PPTAddinInUseDialog_BodyTextBlock, "Camtasia Editor");
                }
                else
                {
                    return string.Format(Resources.CamtasiaInUseDialog_BodyTextBlock, "Camtasia Editor");
                }
            }
        }
    }
}
