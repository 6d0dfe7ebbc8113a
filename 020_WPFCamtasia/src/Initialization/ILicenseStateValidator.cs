using System.Threading.Tasks;

namespace WPFCamtasia.Initialization
{
    /// <summary>
    /// ValidateRegistration may prompt the user; a false result means the application should exit.
    /// </summary>
    public interface ILicenseStateValidator
    {
        /// <summary>
        /// Determines whether this instance of Camtasia is properly registered, and prompts the user to
        /// register if it is not.
        /// </summary>
        /// <returns>True if the user is registered, false if the application should exit</returns>
        bool ValidateRegistration();
        
        /// <summary>
        /// Waits until the user has been signed in and has a valid license lease.
        /// </summary>
        Task WaitUntilReadyAsync();
    }
}
