using System.Windows.Input;

namespace WPFCamtasia.DebugMenu
{
    /// <summary>
    /// The commands contained in the Identity And License debug menu
    /// </summary>
    public interface IIdentityAndLicenseDebugMenuViewModel
    {
        /// <summary>
        /// Shows the welcome window.
        /// </summary>
        ICommand ShowWelcomeWindowCommand { get; }
        
        /// <summary>
        /// Shows the signed-in welcome window.
        /// </summary>
        ICommand ShowSignedInWelcomeWindowCommand { get; }
        
        /// <summary>
        /// Shows the signed-in enter key window.
        /// </summary>
        ICommand ShowSignedEnterKeyWindowCommand { get; }
        
        /// <summary>
        /// Shows the unsigned-in enter key window.
        /// </summary>
        ICommand ShowUnsignedEnterKeyWindowCommand { get; }
        
        /// <summary>
        /// Shows the registration window.
        /// </summary>
        ICommand ShowRegistrationWindowCommand { get; }
        
        /// <summary>
        /// Shows the subscription expired window.
        /// </summary>
        ICommand ShowSubscriptionExpiredWindowCommand { get; }
        
        /// <summary>
        /// Shows the passive subscription expired window.
        /// </summary>
        ICommand ShowPassiveSubscriptionExpiredWindowCommand { get; }
        
        /// <summary>
        /// Shows the no network connection window.
        /// </summary>
        ICommand ShowNoNetworkConnectionWindowCommand { get; }
        
        /// <summary>
        /// Shows the offline activation window.
        /// </summary>
        ICommand ShowOfflineActivationKeyInputWindowCommand { get; }
        
        /// <summary>
        /// Shows the waiting for sign-in window.
        /// </summary>
        ICommand ShowWaitingForSignInWindowCommand { get; }
        
        /// <summary>
        /// Shows the lease expired window.
        /// </summary>
        ICommand ShowLeaseExpiredWindowCommand { get; }
        
        /// <summary>
        /// Shows the license retry window.
        /// </summary>
        ICommand ShowLicenseRetryWindowCommand { get; }
        
        /// <summary>
        /// Shows the waiting for license window.
        /// </summary>
        ICommand ShowWaitingForLicenseWindowCommand { get; }
    }
}
