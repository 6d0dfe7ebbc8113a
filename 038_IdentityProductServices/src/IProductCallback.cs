/*
 * Declares the callbacks a host supplies for product actions, such as purchase, trial extension
 * and key unlock, and for sign-in outcomes.
 */
namespace Identity.Product.Services
{
    public interface IProductCallback
    {
        void Purchase();
        void Register();
        void Subscribe();
        void Survey();
        /// <summary>
        /// Only ExtendTrial and Unlock report an outcome to the caller, as a bool.
        /// </summary>
        bool ExtendTrial();
        bool Unlock(string key);
        void GoPurchaseHistory();
        void GoAccount();
        void GetFeedback();
        void BlockAutoStart();
        void OnSignedIn();
        void OnSignedOut();
        void OnSignInError(string message);
        void OnSignInRefused();
    }
}
