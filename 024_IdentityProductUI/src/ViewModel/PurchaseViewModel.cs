/*
 * Holds the trial figures the purchase area binds to: whether the trial has expired, its length,
 * the days left, whether it is extended, and whether limited access is on. Each setter raises a
 * change only when the value differs. The values are set independently, so DaysRemaining is not
 * derived from TrialLength.
 */
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.ViewModel
{
    /// <summary>
    /// The trial state shown beside the purchase options.
    /// </summary>
    public sealed class PurchaseViewModel : ViewModelBase
    {
        private bool _trialExpired;
        private int _trialLength;
        private int _daysRemaining;
        private bool _isExtendedTrial;
        private bool _enabledLimitedAccess;

        public bool TrialExpired { get => _trialExpired; set => SetProperty(ref _trialExpired, value); }

        public int TrialLength { get => _trialLength; set => SetProperty(ref _trialLength, value); }

        public int DaysRemaining { get => _daysRemaining; set => SetProperty(ref _daysRemaining, value); }

        public bool IsExtendedTrial { get => _isExtendedTrial; set => SetProperty(ref _isExtendedTrial, value); }

        public bool EnabledLimitedAccess { get => _enabledLimitedAccess; set => SetProperty(ref _enabledLimitedAccess, value); }
    }
}
