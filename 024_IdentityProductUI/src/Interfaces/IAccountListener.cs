/*
 * Callbacks raised as sign-in starts, succeeds, fails or ends, plus trial start, surveys and scope
 * mismatches; CanSignOut lets the listener decide whether sign-out goes ahead.
 */
namespace Identity.Product.UI.Interfaces
{
    public interface IAccountListener
    {
        void OnStartedSignIn();
        void OnSignInAuthenticated();
        void OnSignedIn();
        void OnSignedOut();
        void OnForcedSignedOut(string emailAddress);
        bool CanSignOut();
        void OnSignInCanceled();
        void OnSignInError(string message);
        void OnSignInRefused();

        void OnSurveysReceived();
        void OnScopeMismatch(bool clientMismatch, bool cachedMismatch);
        void OnStartedTrial();
    }
}
