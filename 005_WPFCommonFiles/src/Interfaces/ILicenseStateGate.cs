using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
	/// <summary>
	/// This class is used to determine license states of Camtasia Studio
	/// and to expose a common set of license properties and methods.
	/// </summary>
	public interface ILicenseStateGate
	{
		/// <summary>
		/// An implementation field left unset yields Beta, the zero value of LicenseMode.
		/// </summary>
		LicenseMode GetLicenseMode();
		/// <summary>
		/// The shown contract does not link registration validity to UsingRegisteredLicenseKey.
		/// They are separate queries.
		/// </summary>
		bool IsRegistrationValid();

		/// <summary>
		/// This method is an aid to the gatherer to determine if they should exit similar to Trial expired in Camtasia
		/// This method does not have an implied message or dialog or quit procedure.
		/// </summary>
		/// <returns>True if the Gatherer should exit</returns>
		bool ShouldExit();

		/// <summary>
		/// Shows the dialog specified
		/// </summary>
		void ShowDialog();

		/// <summary>
		/// This method determines if the license used to start the application was a registered license
		/// </summary>
		/// <returns>True if a register license is being used</returns>
		bool UsingRegisteredLicenseKey();
	}
}
