/*
 * Implements ITrialManager by delegating to injected services. Choosing limited access only
 * records an analytics event, and finishing the trial welcome does nothing. Resetting asks the
 * registration gate to reset the trial: on success the user profile is refreshed and true is
 * returned; on failure an informational modal is shown and false is returned.
 */
using System;
using Identity.Product.UI.Interfaces;
using InteropDependencies.Registration;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;

namespace IdentityIntegration
{
    public class NalpeironTrialManager : ITrialManager
    {
        private readonly IIdentityService _identityService;
        private readonly IRegistrationGate _registrationGate;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IConversionAnalyticsEventTracker _conversionAnalyticsEventTracker;

        /// <summary>
        /// All four dependencies are required, and a null argument throws ArgumentNullException
        /// here rather than on first use.
        /// </summary>
        public NalpeironTrialManager(IIdentityService identityService, IRegistrationGate registrationGate, IReusableDialogWrapper reusableDialogWrapper, IConversionAnalyticsEventTracker conversionAnalyticsEventTracker)
        {
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _conversionAnalyticsEventTracker = conversionAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(conversionAnalyticsEventTracker));
        }

        public void ContinueLimitedAccess()
        {
            _conversionAnalyticsEventTracker.StartedLimitedAccess();
        }

        /// <summary>
        /// Calls no dependency and always returns true, so callers always see the extension as
        /// granted.
        /// </summary>
        public bool ExtendTrial() => true;

        public void OnTrialWelcomeComplete()
        {
        }

        public bool TrialReset() 
        {
            if(_registrationGate.ResetTrial())
            {
                // Refreshing after the gate succeeds lets the identity service pick up the reset
                // trial state.
                _identityService.RefreshUserProfile();
                return true;
            }
            _reusableDialogWrapper.ShowModal(Resources.IDS_Reg_Unable_Reset_Trial, WPFCommonFiles.DataTypes.MessageBoxContentImage.Information);
            return false;
        }
    }
}
