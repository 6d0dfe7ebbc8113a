/*
 * Declares the account service as a set of events for sign-in, sign-out, completed authentication
 * and refresh. Alongside them are calls that act on the account and getters that read its details;
 * CompleteAuthenticationAsync is the only asynchronous member.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Routines.Utils;

namespace WPFCommonFiles.Identity
{
    /// <summary>
    /// The signed-in account: signing in and out, its profile and access token, and the licence it
    /// carries.
    /// </summary>
    public interface IIdentityService
    {
        event EventHandler<SignedInEventArgs> SignedIn;
        event EventHandler SignedOut;
        event EventHandler SignInAuthenticationCompleted;
        event EventHandler SignInRefreshed;

        bool IsSignInEnabled();
        bool IsSignedIn();
        void SignIn();
        void SignOut(bool userInitiated);
        /// <summary>
        /// Takes the auth code as a string and signals completion through the returned Task.
        /// </summary>
        Task CompleteAuthenticationAsync(string authCode);
        void ActivateWithAccountOnStartup();
        void RefreshSignInControl();
        void RefreshUserProfile();
        void ExpireAccessToken();
        /// <summary>
        /// The token comes back as a SecureCredential rather than as a plain string.
        /// </summary>
        SecureCredential GetAccessToken();
        string GetObsaDexId();
        string GetEmailAddress();
        string GetFullName();
        string GetProfilePictureUrl();
        string GetSignedInAs();
        int GetTrialDaysLeft();
        Window GetIdentityWindow();
        void Purchase();
        void ShowEnterKeyDialog();
    }
}
