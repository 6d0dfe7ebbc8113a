/*
 * Supplies the signed-in account header: profile picture, full name, email, and the email split
 * into user and domain parts. Each of these is read from the identity service whenever the
 * property is read. The view model also owns the open/closed state of the account menu. One
 * command toggles the menu; the sign-out command closes it and then signs the user out through the
 * identity service.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Input;
using System.Windows.Media;
using CommonManagedRes;
using NeverTranslateNS;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Services;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
    public class SignedInAccountStateViewModel : ViewModelBase, IAccountStateViewModel
    {
        private readonly IIdentityService _identityService;
        private readonly IBitmapService _bitmapService;
        private bool _shouldShowAccountMenu;

        public SignedInAccountStateViewModel(IIdentityService identityService, IBitmapService bitmapService)
        {
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _bitmapService = bitmapService ?? throw new ArgumentNullException(nameof(bitmapService));

            ToggleAccountMenuCommand = new ActionCommand(ToggleAccountMenu);
            SignOutCommand = new ActionCommand(SignOut);
        }

        /// <summary>
        /// Returns null when the URL is empty or not a well-formed absolute URI, or when loading
        /// fails with a COM or IO error. Any other exception from the bitmap service propagates.
        /// </summary>
        private ImageSource GetProfileImageFromUrl(string url)
        {
            if (!string.IsNullOrEmpty(url) &&
                Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                try
                {
                    return _bitmapService.LoadBitmapFromUrl(url);
                }
                catch (Exception ex) when (ex is COMException || ex is System.IO.IOException)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// The picture is loaded again on every read of this property.
        /// </summary>
        public ImageSource ProfileImage => GetProfileImageFromUrl(_identityService.GetProfilePictureUrl());

        public string IdentityPrimaryText => _identityService.GetFullName();

        public string IdentitySecondaryText => _identityService.GetEmailAddress();

        public string EmailAccountName
        {
            get
            {
                var email = _identityService.GetEmailAddress();
                try
                {
                    return new System.Net.Mail.MailAddress(email).User;
                }
                catch (Exception)
                {
                    return email;
                }
            }
        }

        public string EmailDomain
        {
            get
            {
                try
                {
                    var emailHost = new System.Net.Mail.MailAddress(_identityService.GetEmailAddress()).Host;
                    return NeverTranslateClass.NeverTranslate("@" + emailHost);
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        public bool ShouldShowAccountMenu
        {
            get { return _shouldShowAccountMenu; }
            set { SetProperty(ref _shouldShowAccountMenu, value); }
        }

        private void ToggleAccountMenu()
        {
            ShouldShowAccountMenu = !ShouldShowAccountMenu;
        }

        public ICommand ToggleAccountMenuCommand { get; }

        private void SignOut()
        {
            // Resets the menu state before signing out, so the menu starts closed the next time
            // this instance is shown.
            ShouldShowAccountMenu = false;
            _identityService.SignOut(true);
        }

        public ICommand SignOutCommand { get; }
    }
}
