using Identity.Product.UI.ViewModel;

namespace Identity.Product.UI.Interfaces
{
	/// <summary>
	/// The interface to a user account management
	/// </summary>
	public interface IAccountController
	{
		/// <summary>
		/// Sign in to an account
		/// </summary>
		void SignInToAccountAsync();

        /// <summary>
        /// Sign in to retrieve key
        /// </summary>
        void SignInToRetrieveKey();

        /// <summary>
        /// Sign out of an account
        /// </summary>
        bool SignOutOfAccount();

        /// <summary>
        /// Unlock the product from a user supplied key
        /// </summary>
        bool UnlockProductFromKey(string key);

        /// <summary>
        /// Reset product trial
        /// </summary>
        bool TrialReset();

        /// <summary>
        /// Requests to unlock product
        /// </summary>
        void UnlockProductRequest(IdentityViewModel pvm);
	}
}
