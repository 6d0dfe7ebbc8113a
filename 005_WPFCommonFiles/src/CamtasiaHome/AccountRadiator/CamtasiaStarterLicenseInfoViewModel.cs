/*
 * Backs the starter-license panel. The Subscribe Now command starts the identity service's
 * purchase flow, and the Enter Software Key command opens its key-entry dialog. Label texts come
 * from resources, and ExpiringSoon is fixed at false.
 */
using System;
using System.Windows.Input;
using CommonManagedRes;
using WPFCommonFiles.Identity;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
    public class CamtasiaStarterLicenseInfoViewModel : ViewModelBase
    {
        private readonly IIdentityService _identityService;

        public string SubscribeNowText => Resources.IDS_Account_Radiator_Subscribe_Now;

        public string EnterSoftwareKeyText => IdentityProductSDK.UnlockProduct;

        public bool ExpiringSoon => false;

        public ICommand SubscribeNowCommand { get; }

        public ICommand EnterSoftwareKeyCommand { get; }

        public CamtasiaStarterLicenseInfoViewModel(IIdentityService identityService)
        {
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));

            // Both commands are created once and exposed through get-only properties, so bindings
            // always see the same instances.
            SubscribeNowCommand = new ActionCommand(SubscribeNow);
            EnterSoftwareKeyCommand = new ActionCommand(EnterSoftwareKey);
        }

        private void SubscribeNow()
        {
            _identityService.Purchase();
        }

        private void EnterSoftwareKey()
        {
            _identityService.ShowEnterKeyDialog();
        }
    }
}
