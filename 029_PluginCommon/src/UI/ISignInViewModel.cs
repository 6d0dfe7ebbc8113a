/*
 * View-model contract for a sign-in panel: settable label texts, the signed-in user name and
 * state, and commands to sign in and sign out.
 */
using WPFCommonViewModel.Command;

namespace PluginCommon.UI
{
    public interface ISignInViewModel
    {
        // Config-able text values
        string SignedInAsText { get; set; }
        string NotSignedInText { get; set; }
        string Username { get; set; }
        bool IsSignedIn { get; set; }
        RelayCommand SignInCommand { get; }
        RelayCommand SignOutCommand { get; }
        string SignInButtonText { get; set; }
        string SignOutButtonText { get; set; }
    }
}
