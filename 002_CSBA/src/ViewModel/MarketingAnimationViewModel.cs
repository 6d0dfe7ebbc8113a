/*
 * Holds a single bindable StartAnimation flag. MainWindowViewModel listens for its change
 * notification to recompute ShowMarketingAnimation, and nothing in this class sets the flag
 * itself.
 */
using WPFCommonViewModel.ViewModel;

namespace CamtasiaInstallerUI.ViewModel
{
    public class MarketingAnimationViewModel : ViewModelBase
    {
        #region private vars
        private bool _startAnimation;
        #endregion
        #region c'tor
        public MarketingAnimationViewModel()
        {
        }
        #endregion
        #region public properties
        public bool StartAnimation
        {
            get { return _startAnimation; }
            set { SetProperty(ref _startAnimation, value, nameof(StartAnimation)); }
        }
        #endregion
    }
}
