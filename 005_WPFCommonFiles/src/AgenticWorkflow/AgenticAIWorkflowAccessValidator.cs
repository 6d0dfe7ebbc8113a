/*
 * Decides whether the current user may use the agentic AI workflow, showing any dialogs the check
 * needs along the way. The checks run in a fixed order. Sign-in must be enabled. The user must be
 * signed in, and is prompted again until that succeeds or they cancel. The license must carry the
 * enabled prerecorded agentic feature; if it does not, a purchase page opens in a web view and
 * access is refused.
 */
using System;
using System.Threading.Tasks;
using InteropDependencies.Registration;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using InteropDependencies.ExternalWebAccess;
using WPFCommonFiles.Identity;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using SharedManagedTypes.Logging;
using System.Linq;
using IRegistrationGate = InteropDependencies.Registration.IRegistrationGate;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;
using UrlLauncherTarget = InteropDependencies.ExternalWebAccess.UrlLauncherTarget;

namespace WPFCommonFiles.AgenticWorkflow
{
    public class AgenticAIWorkflowAccessValidator : IAgenticAIWorkflowAccessValidator
    {
        private readonly IIdentityService _identityService;

        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IErrorLogger _errorLogger;

        private readonly IRegistrationGate _registrationGate;

        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IUrlLauncherGate _urlLauncherGate;

        public AgenticAIWorkflowAccessValidator(
            IIdentityService identityService,
            IReusableDialogWrapper reusableDialogWrapper,
            IErrorLogger errorLogger,
            IRegistrationGate registrationGate,
            IApplicationMainWindowWrapper applicationMainWindowWrapper,
            IUrlLauncherGate urlLauncherGate)
        {
            // Every dependency is required, so a null argument fails construction at once with
            // ArgumentNullException rather than later, during a check.
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
        }

        public async Task<bool> CheckHasEntitlementAsync()
        {
            // With sign-in turned off, access is refused right here with a warning, and the
            // sign-in loop below is never entered.
            if (!_identityService.IsSignInEnabled())
            {
                _reusableDialogWrapper.ShowModal("Camtasia Editor",
                    string.Format(Resources.IDS_Disabled_Sign_In, "ExampleCorp"),
                    Resources.IDS_OK,
                    MessageBoxContentImage.Warning);
                return false;
            }

            // This loops rather than checking once. A SignIn that throws is only logged, so the
            // user is asked again until IsSignedIn reports true or ShowModal returns false because
            // they pressed Cancel.
            while (!_identityService.IsSignedIn())
            {
                bool shouldPrompt = _reusableDialogWrapper.ShowModal(
                    Resources.IDS_SignInRequired_HeaderText,
                    Resources.IDS_AgenticAIWorkflow_SignInRequired_BodyText,
                    Resources.IDS_SignIn_ButtonText,
                    Resources.IDS_Cancel,
                    MessageBoxContentImage.Information);

                if (!shouldPrompt)
                {
                    return false;
                }

                try
                {
                    _identityService.SignIn();
                }
                catch (Exception exception)
                {
                    _errorLogger.LogException(exception);
                }
            }

            // Only a feature with the PrerecordedAgenticAi id and IsEnabled exactly true counts.
            // An empty feature list yields false.
            bool hasPurchasedFeature = _registrationGate.GetLicenseFeatures()
                .Any(licenseFeature => licenseFeature.Id == LicenseFeatureId.PrerecordedAgenticAi && 
                                       licenseFeature.IsEnabled == true);

            if (!hasPurchasedFeature)
            {
                // Without the feature, a purchase page opens in a web-view modal owned by the main
                // window and kept out of the taskbar. The method still returns false, so callers
                // refuse access either way.
                string buyPageUrl = _urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.AgenticAiWorkflowTrialExpired);
                _reusableDialogWrapper.ShowWebViewModal(buyPageUrl, _applicationMainWindowWrapper.Window, showInTaskbar: false);
            }
           
            return hasPurchasedFeature;
        }
    }
}
