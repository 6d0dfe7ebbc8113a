/*
 * Holds the add-in feature choice: Initialize probes whether the host application is installed and
 * sets the default selection. Both flags stay false until Initialize is called.
 */
using CSBA.Interfaces;
using WPFCommonViewModel.ViewModel;

namespace CSBA.ViewModel
{
    public class FeaturesViewModel : ViewModelBase
    {
        public FeaturesViewModel(ICamtasiaBootstrapperApplication bootstrapper)
        {
            _bootstrapper = bootstrapper;
        }

        public void Initialize()
        {
            IsPowerPointInstalled = PowerPointUtil.IsPPTInstalled();
            // The add-in defaults on only when both the probe and the bootstrapper's feature flag
            // are true; the public setter can still change it afterwards.
            ShouldInstallPPTAddin = IsPowerPointInstalled && _bootstrapper.IsPowerPointFeatureEnabled();
        }

        ICamtasiaBootstrapperApplication _bootstrapper;

        private bool _isPowerPointInstalled;
        public bool IsPowerPointInstalled
        {
            get => _isPowerPointInstalled;
            set => SetProperty(ref _isPowerPointInstalled, value);
        }

        private bool _shouldInstallPPTAddin;
        public bool ShouldInstallPPTAddin
        {
            get => _shouldInstallPPTAddin;
            set => SetProperty(ref _shouldInstallPPTAddin, value);
        }
    }
}
