/*
 * Actions the UI triggers from user choices: purchase and renewal, account and help pages,
 * tutorial, update checks, trial dialog choices, AskMeLater, license details and launching a
 * redirect target. UpdateLicenseInfo is the only member returning data.
 */
using Identity.Product.UI.Impl;

namespace Identity.Product.UI.Interfaces
{
    public interface IUserAction
    {
        void Purchase();

        void RenewSubscription();

        void ShowMyAccount();

        void LearnWhereToFindYourSoftwareKey();

        void Tutorial();

        void NeedHelp();

        void LeaseExpiredNeedHelp();

        void AccountHelp();

        void CheckForUpdates();

        void TrialDialogContinueTrialChosen();

        void TrialDialogEnterKeyChosen();

        void AskMeLater();

        void SubscriptionExpiredLearnMore();

        SimpleLicenseInfo UpdateLicenseInfo();

        void ShowLicenseDetails();

        void LaunchTarget(string redirectTarget);
    }
}
