/*
 * Keeps two bindable parts for the account display. AccountState is replaced with a fresh
 * signed-in or signed-out view model on every identity change. The plan view model is created once
 * and refreshed in place. Sign-in and sign-out events both funnel into one Update method.
 */
using System;
using Prism.Mvvm;
using WPFCommonFiles.Identity;
using WPFCommonFiles.License;
using WPFCommonFiles.Services;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
    /// <summary>
    /// What the account radiator shows: the account state, signed in or out, kept up with the
    /// identity service's events, and the plan, read again at each sign-in or sign-out.
    /// </summary>
    public class AccountRadiatorViewModel : BindableBase, IAccountRadiatorViewModel
    {
        private readonly IIdentityService _identityService;
        private readonly IBitmapService _bitmapService;
        private IAccountStateViewModel _accountState;

        public AccountRadiatorViewModel(IIdentityService identityService, IBitmapService bitmapService, ILicenseInfoRetriever licenseInfoRetriever)
        {
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _bitmapService = bitmapService ?? throw new ArgumentNullException(nameof(bitmapService));
            PlanViewModel = new CamtasiaPlanViewModel(licenseInfoRetriever);

            _identityService.SignedIn += (sender, e) => Update();
            _identityService.SignedOut += (sender, e) => Update();
            // Runs once before any event arrives, so AccountState is already set when the view
            // first binds.
            Update();
        }

        public IAccountStateViewModel AccountState
        {
            get => _accountState;
            // Each update assigns a new instance, so SetProperty sees a changed value and raises
            // PropertyChanged every time.
            private set => SetProperty(ref _accountState, value);
        }

        public CamtasiaPlanViewModel PlanViewModel { get; }

        private void Update()
        {
            AccountState = _identityService.IsSignedIn()
                ? new SignedInAccountStateViewModel(_identityService, _bitmapService)
                : new SignedOutAccountStateViewModel(_identityService);
            PlanViewModel.UpdatePlan();
        }
    }
}
