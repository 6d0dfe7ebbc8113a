namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// Allowed targets of the URL launcher
	/// </summary>
	public enum UrlLauncherTarget
	{
		/// <summary>
		/// Take the user to the Camtasia tutorials, trial (logged out) variant with the specific
		/// tutorials invocation marked.
		/// </summary>
		TutorialsCarouselTrial,

		/// <summary>
		/// Take the user to the Camtasia tutorials, purchased (logged in) variant with the specific
		/// tutorials invocation marked.
		/// </summary>
		TutorialsCarouselPurchased,

		/// <summary>
		/// Take the user to the Camtasia Guided Creation.
		/// </summary>
		GuidedCreation,

		/// <summary>
		/// Take the user to the Camtasia Sign-in base URL as they might manage their account
		/// </summary>
		// ReSharper disable once InconsistentNaming
		SignInBase,

		/// <summary>
		/// Take the user to the Camtasia Sign-in URL so that they can sign-in or create a new account
		/// </summary>
		SignIn,

		/// <summary>
		/// Take the user to the Camtasia tutorials page
		/// </summary>
		Tutorials,

		/// <summary>
		/// Take the user to the "my account" portion of the ObsaDex store where they can manage their license(s) details
		/// </summary>
		// ReSharper disable once InconsistentNaming
		AboutMyAccount,

		/// <summary>
		/// Take the user to a attractively designed and form encoded URL that hosts the upgrade offer for their SKU and
		/// key.
		/// </summary>
		PurchaseUpgrade,

		/// <summary>
		/// The URL where registered users can get the latest 8.x version of Camtasia for Windows using their license.
		/// </summary>
		OldVersionDownload,

		/// <summary>
		/// Take the user to our support page for the soft part of a license counting against their license
		/// </summary>
		// ReSharper disable once InconsistentNaming
		KeySoftLimitReached,

		/// <summary>
		/// Take the user to our support page to explain that they've exceeded their licensed seat count
		/// </summary>
		// ReSharper disable once InconsistentNaming
		KeySoftLimitExceeded,

		/// <summary>
		/// Take the user to our support page for the hard part of a license counting against their license
		/// </summary>
		// ReSharper disable once InconsistentNaming
		KeyHardLimitReached,

		/// <summary>
		/// Take the user to our support page to indicate that their version is not valid for the license entered
		/// </summary>
		// ReSharper disable once InconsistentNaming
		KeyVersionNotValid,

		/// <summary>
		/// Take the user to the URL where they should purchase Camtasia because their key is invalid
		/// </summary>
		// ReSharper disable once InconsistentNaming
		KeyInvalid
	}
}
