/*
 * Fills the account header for a signed-out user with fixed sign-in prompt texts and no profile
 * image. Its single command starts sign-in through the identity service.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using CommonManagedRes;
using WPFCommonFiles.Identity;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
    public class SignedOutAccountStateViewModel : ViewModelBase, IAccountStateViewModel
    {
        private readonly IIdentityService _identityService;

        public string IdentityPrimaryText => CommonManagedRes.WPFCommonControls.SignInForMoreInfo;

        public string IdentitySecondaryText => Resources.IDS_Sign_In_With_Arrow;

        /// <summary>
        /// This is always null, the same value the signed-in model yields when no picture can be
        /// loaded.
        /// </summary>
        public ImageSource ProfileImage => null;

        public SignedOutAccountStateViewModel(IIdentityService identityService)
        {
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            SignInCommand = new ActionCommand(SignIn);
        }

        private void SignIn()
        {
            _identityService.SignIn();
        }

        public ICommand SignInCommand { get; }
    }
}
