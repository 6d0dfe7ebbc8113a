/*
 * Trial actions: extending, resetting, finishing the welcome, continuing limited access.
 */
namespace Identity.Product.UI.Interfaces
{
    public interface ITrialManager
    {
        bool ExtendTrial();

        bool TrialReset();

        void OnTrialWelcomeComplete();

        void ContinueLimitedAccess();
    }
}
