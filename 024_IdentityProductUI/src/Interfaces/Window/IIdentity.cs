/*
 * Identity window that adds updates for sign-in details and trial state, and bringing itself
 * forward.
 */
namespace Identity.Product.UI.Interfaces.Window
{
    public interface IIdentity : IWindow
    {
        void Update(bool signedIn, bool trialExpired, string displayName, string email, string pictureUrl);

        void UpdateTrial(int trialLength, int trialDaysLeft, bool trialIsExtended, bool trialExpired);

        void BringToFront();
    }
}
