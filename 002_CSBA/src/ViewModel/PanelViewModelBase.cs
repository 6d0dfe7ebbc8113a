/*
 * Serves as the common base for installer panels. It holds the bootstrapper and the state switcher
 * that subclasses use, and provides an empty Initialize that subclasses override to load their
 * state after construction.
 */
using CamtasiaInstallerUI.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace CamtasiaInstallerUI.ViewModel
{
    public abstract class PanelViewModelBase : ViewModelBase
    {
        #region protected vars
        protected ICamtasiaBootstrapperApplication _bootstrapper = null;
        protected IInstallStateSwitcher _installStateSwitcher = null;
        #endregion
        #region c'tor
        protected PanelViewModelBase(ICamtasiaBootstrapperApplication bootstrapper, IInstallStateSwitcher installStateSwitcher)
        {
            _bootstrapper = bootstrapper;
            _installStateSwitcher = installStateSwitcher;
        }
        #endregion

        #region public methods
        public virtual void Initialize()
        {

        }
        #endregion
    }
}
