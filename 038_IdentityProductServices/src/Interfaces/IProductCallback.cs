namespace Identity.Product.Services.Interfaces {
	/// <summary>
	/// Implement this interface to handle communications from the Identity service to the app.
	/// </summary>
	public interface IProductCallback {
		void OnSignedIn ();

		void OnSignedOut ();

		void OnSignInCanceled ();

		/// <summary>
		/// Receives the sign-in failure text.
		/// </summary>
		void OnSignInError (string message);

		void OnSignInRefused ();

		void Purchase ();

		void Subscribe ();

		void Survey ();

		/// <summary>
		/// Returns whether the trial was extended.
		/// </summary>
		bool ExtendTrial ();

		/// <summary>
		/// Called if the user successfully enters an unlock key string.
		/// </summary>
		/// <returns>True, if <paramref name="key"/> is a valid unlock key; false, otherwise.</returns>
		bool Unlock (string key);

		void GoPurchaseHistory ();

		void GoAccount ();

		void GetFeedback ();

		/// <summary>
		/// Asks the app to stop starting automatically.
		/// </summary>
		void BlockAutoStart ();
	}
}
