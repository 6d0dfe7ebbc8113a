namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// Error codes needed for Activation UI workflows
	/// </summary>
	public enum ActivationErrorCode
	{
		/// <summary>
		/// Couldn't reach Nalpeiron via HTTPS
		/// </summary>
		LicenseNalpeironHostUnreachable = -10,

		/// <summary>
		/// There was a problem getting the deactivation certificate back
		/// </summary>
		LicenseDeactivationCertificateRequestFailed = -9,

		/// <summary>
		/// There was a problem getting the activation certificate back
		/// </summary>
		LicenseActivationCertificateRequestFailed = -8,

		/// <summary>
		/// An activation/deactivation failed because we reached a deactivation or activation
		/// hard limit on that license
		/// </summary>
		LicenseHardLimitReached = -7,

		/// <summary>
		/// This version isn't vouchsafed for this license
		/// </summary>
		LicenseVersionUnsupported = -6,

		/// <summary>
		/// We cannot open this version. please update
		/// </summary>
		LicenseVersionTooLow = -5,

		/// <summary>
		/// There was something wrong with the product IDs sent to the library (internal error)
		/// </summary>
		LicenseUnlockFailed = -4,

		/// <summary>
		/// There was a problem setting up the Nalpeiron library - usually missing/invalid files
		/// </summary>
		LibrarySetupFailed = -3,

		/// <summary>
		/// Something wrong with an entitlement certificate's validation. will return in a release ready build
		/// </summary>
		LibraryValidationFailed = -2,

		/// <summary>
		/// Something wrong with an entitlement certificate's validation. will return in a release ready build
		/// </summary>
		LibraryReturnFailed = -1,

		/// <summary>
		/// No error.  Everything is A-OK.
		/// </summary>
		LicenseNoError = 0,

		/// <summary>
		/// Positive codes follow LicenseNoError: LicenseSoftLimitReached is 1 and
		/// LicenseSoftLimitExceeded is 2. Every failure is negative, so a check for less than zero
		/// catches all failures but not these soft-limit states.
		/// </summary>
		LicenseSoftLimitReached,
		LicenseSoftLimitExceeded
	}
}
