/*
 * Turns an activation error code into feedback for the user. Most codes show one modal dialog over
 * the given parent window, with buttons that open help pages the URL launcher resolves, and one
 * code can instead raise ActivateOfflineWithCertificateCalled. The isAccountActivation flag
 * changes two outcomes: invalid keys show nothing during account activation, and for an
 * unreachable host only the non-account dialog offers offline activation. A listed group of codes,
 * Success among them, is passed over in silence, and any other value falls to a generic dialog
 * that shows the code's number.
 */
using System;
using System.Windows;
using CamtasiaRedirects;
using IdentityIntegration.UI;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using UI.Constants;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;

namespace IdentityIntegration
{
   public class ActivationErrorCodeHandler : IActivationErrorCodeHandler
   {
      /// <summary>
      /// Shows every dialog. In the ShowModal calls here, the handler after the image goes with the
      /// button label in the same position: the first handler belongs to the first label and the
      /// second to the second.
      /// </summary>
      private readonly IReusableDialogWrapper _reusableDialogWrapper;
      /// <summary>
      /// Resolves redirect targets to URL strings and opens them. Each case resolves its URL before
      /// showing the dialog, so a button click only launches the captured string.
      /// </summary>
      private readonly IUrlLauncherGate _urlLauncher;

      /// <summary>
      /// Raised only by the offline-activation button of the host-unreachable dialog outside
      /// account activation, with this handler as sender and empty args.
      /// </summary>
      public event EventHandler ActivateOfflineWithCertificateCalled;

      public ActivationErrorCodeHandler(IReusableDialogWrapper reusableDialogWrapper, IUrlLauncherGate urlLauncher)
      {
         // Both dependencies are required, so a null argument throws ArgumentNullException here
         // rather than at the first dialog.
         _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
         _urlLauncher = urlLauncher ?? throw new ArgumentNullException(nameof(urlLauncher));
      }

      public void HandleActivationErrorCode(ActivationErrorCode errorCode, bool isAccountActivation, Window parentWindow)
      {
         switch (errorCode)
         {
            case ActivationErrorCode.LicenseVersionTooLow:
            {
               var message = string.Format(Resources.IDS_License_Version_Too_Low, Constants.Product_Name);
               var learnMoreUrl = _urlLauncher.GetRedirectUrl(UrlLauncherTarget.RegistrationVersionTooLow);
               // Learn More is the first button and opens the page; OK only closes the dialog.
               _reusableDialogWrapper.ShowModal(parentWindow, Resources.IDS_Title_License_Version_Too_Low, message,
                                                Resources.IDS_KeyInfo_LearnMore, Resources.IDS_OK, MessageBoxContentImage.Information,
                                                () => _urlLauncher.LaunchUrl(learnMoreUrl));
               break;
            }
            case ActivationErrorCode.LicenseMetadataUnsupported:
            {
               // No button labels or handlers are passed, so this dialog offers no help link.
               _reusableDialogWrapper.ShowModal(parentWindow, Resources.IDS_Title_License_Metadata_Unsupported, Resources.IDS_License_Metadata_Unsupported, MessageBoxContentImage.Information);
               break;
            }
            case ActivationErrorCode.RegistrationSoftLimitReached:
            {
               var confirmDialogViewModel = new WPFCommonFiles.Extensibility.Dialogs.ConfirmationDialogViewModel(string.Format(Resources.IDS_License_Soft_Limit_Reached, Constants.Product_Name), string.Format(Resources.IDS_Open_Camtasia, Constants.Product_Name), Resources.IDS_KeyInfo_LearnMore,
                                                                                                                  Resources.IDS_Title_License_Soft_Limit_Reached);
               // The confirmation dialog's bool result decides whether the soft-limit page is
               // launched below.
               var learnMore = _reusableDialogWrapper.ShowModalConfirmationDialog(confirmDialogViewModel, parentWindow);
               if (!learnMore)
               {
                  var learnMoreUrl = _urlLauncher.GetRedirectUrl(UrlLauncherTarget.RegistrationSoftLimitReached);
                  _urlLauncher.LaunchUrl(learnMoreUrl);
               }

               break;
            }
            case ActivationErrorCode.RegistrationSoftLimitExceeded:
            {
               var message = string.Format(Resources.IDS_License_Soft_Limit_Exceeded, Constants.Product_Name);
               var learnMoreUrl = _urlLauncher.GetRedirectUrl(UrlLauncherTarget.RegistrationSoftLimitExceeded);
               // Unlike the soft-limit-reached case, the second button reads as opening the
               // product, and the dialog uses a warning image.
               _reusableDialogWrapper.ShowModal(parentWindow, Resources.IDS_Title_License_Soft_Limit_Exceeded, message,
                                                Resources.IDS_KeyInfo_LearnMore, string.Format(Resources.IDS_Open_Camtasia, Constants.Product_Name),
                                                MessageBoxContentImage.Warning, () => _urlLauncher.LaunchUrl(learnMoreUrl));
               break;
            }
            case ActivationErrorCode.RegistrationHardLimitReached:
            {
               var message = string.Format(Resources.IDS_License_Hard_Limit_Reached, Constants.Product_Name);
               var learnMoreUrl = _urlLauncher.GetRedirectUrl(UrlLauncherTarget.RegistrationHardLimitReached);
               _reusableDialogWrapper.ShowModal(parentWindow, Resources.IDS_Title_License_Hard_Limit_Reached, message,
                                                Resources.IDS_KeyInfo_LearnMore, Resources.IDS_OK, MessageBoxContentImage.Information,
                                                () => _urlLauncher.LaunchUrl(learnMoreUrl));
               break;
            }
            case ActivationErrorCode.LieDetectorDetectedConfigFile:
            {
               // Formats in the company name, not the product name, and takes the support address
               // from RedirectHelper instead of the URL launcher's redirect lookup.
               var message = string.Format(Resources.IDS_License_Disabled_Body, Constants.Company_Name);
               var contactSupportUrl = RedirectHelper.FormRedirectUri(RedirectConstants.ContactSupportTarget);
               // OK comes first with a null handler, so it only closes; the handler after the null
               // belongs to Contact Support.
               _reusableDialogWrapper.ShowModal(parentWindow, Resources.IDS_License_Disabled_Title, message,
                                                Resources.IDS_OK, Resources.IDS_Contact_Support, MessageBoxContentImage.Information, null,
                                                () => _urlLauncher.LaunchUrl(contactSupportUrl));
               break;
            }
            case ActivationErrorCode.InvalidActivationKey:
            case ActivationErrorCode.InvalidRegistrationKey:
            {
               // During account activation an invalid key produces no dialog here, which leaves
               // any feedback to the caller.
               if (!isAccountActivation)
               {
                  var learnMoreUrl = _urlLauncher.GetRedirectUrl(UrlLauncherTarget.MissingLicenseEmail);
                  _reusableDialogWrapper.ShowModal(parentWindow, Resources.IDS_Title_Reg_Invalid_Key, Resources.IDS_Reg_Invalid_Key,
                                                   Resources.IDS_KeyInfo_LearnMore, Resources.IDS_OK, MessageBoxContentImage.Information,
                                                   () => _urlLauncher.LaunchUrl(learnMoreUrl));
               }

               break;
            }
            case ActivationErrorCode.HostUnreachable:
            {
               var learnMoreUrl = _urlLauncher.GetRedirectUrl(UrlLauncherTarget.OfflineActivationLearnMore);
               // The local functions share learnMoreUrl between both branches; the ?. turns the
               // offline click into a no-op when nobody has subscribed.
               void OnOfflineActivationClicked() => ActivateOfflineWithCertificateCalled?.Invoke(this, EventArgs.Empty);
               void OnLearnMoreClicked() => _urlLauncher.LaunchUrl(learnMoreUrl);

               // Account activation gets OK plus Learn More. Key activation gets a third button
               // for offline activation, wired through the named handler arguments.
               if (isAccountActivation)
               {
                  var message = string.Format(Resources.IDS_License_Host_Unreachable_For_Account, Constants.Product_Name);
                  _reusableDialogWrapper.ShowModal(parentWindow, Resources.IDS_License_Title_Host_Unreachable, message,
                                                   Resources.IDS_OK, Resources.IDS_KeyInfo_LearnMore, MessageBoxContentImage.Warning,
                                                   secondaryButtonHandler: OnLearnMoreClicked);
               }
               else
               {
                  var message = string.Format(Resources.IDS_License_Host_Unreachable, Constants.Product_Name);
                  _reusableDialogWrapper.ShowModal(parentWindow, Resources.IDS_License_Title_Host_Unreachable, message,
                                                   Resources.IDS_OK, Resources.IDS_License_Offline_Activation, Resources.IDS_KeyInfo_LearnMore,
                                                   MessageBoxContentImage.Warning, secondaryButtonHandler: OnOfflineActivationClicked,
                                                   thirdButtonHandler: OnLearnMoreClicked);
               }

               break;
            }
            case ActivationErrorCode.SystemClockInaccurate:
            {
               var message = string.Format(Resources.IDS_License_Invalid_System_Clock, Constants.Product_Name);
               var learnMoreUrl = _urlLauncher.GetRedirectUrl(UrlLauncherTarget.SystemClockInaccurateLearnMore);
               _reusableDialogWrapper.ShowModal(parentWindow, Resources.IDS_License_Title_Invalid_System_Clock, message,
                                                Resources.IDS_KeyInfo_LearnMore, Resources.IDS_OK, MessageBoxContentImage.Information,
                                                () => _urlLauncher.LaunchUrl(learnMoreUrl));
               break;
            }
            case ActivationErrorCode.InternalError:
            {
               var message = string.Format(Resources.IDS_License_Request_Failed, Constants.Product_Name);
               // Like the unsupported-metadata case, this dialog is shown without any extra
               // buttons or handlers.
               _reusableDialogWrapper.ShowModal(parentWindow, Resources.IDS_Title_License_Request_Failed, message, MessageBoxContentImage.Information);
               break;
            }
            // These codes, Success and LicenseExpired included, fall through without any dialog,
            // so no feedback comes from this handler for them.
            case ActivationErrorCode.ImportedKeysMissingRequiredField:
            case ActivationErrorCode.LicenseDisabled:
            case ActivationErrorCode.LicensePoliciesServiceFailure:
            case ActivationErrorCode.RegistrationKeyInTestMode:
            case ActivationErrorCode.TrustedTimeFailure:
            case ActivationErrorCode.Success:
            case ActivationErrorCode.LicenseExpired:
            {
               //Do nothing
               break;
            }
            // Any other value lands here, including one cast from an int the enum doesn't name.
            // The message's third argument is the raw number, so a code whose value is 17 appears
            // in the text as 17.
            default:
            {
               var url = RedirectHelper.FormRedirectUri(RedirectConstants.TscLicenseKeyHelpTarget);
               var message = string.Format(Resources.IDS_License_Activation_Error, Constants.Product_Name, Constants.Company_Name, (int)errorCode);
               // The title is the product name. Contact Support is the first button and opens the
               // help page; OK only closes the dialog.
               _reusableDialogWrapper.ShowModal(parentWindow, Constants.Product_Name, message, Resources.IDS_Contact_Support, Resources.IDS_OK,
                                                MessageBoxContentImage.Information, primaryButtonHandler: () => _urlLauncher.LaunchUrl(url));
               break;
            }
         }
      }
   }
}
