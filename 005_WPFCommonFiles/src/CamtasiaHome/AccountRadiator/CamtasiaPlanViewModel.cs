/*
 * Holds the plan name and plan description shown in the account area. Both are recomputed from the
 * license retriever only when UpdatePlan runs. At the end of that call, bindings are notified of
 * both changes together.
 */
using System;
using NeverTranslateNS;
using InteropDependencies;
using InteropDependencies.Registration;
using WPFCommonFiles.License;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
    public class CamtasiaPlanViewModel : ViewModelBase
    {
        private readonly ILicenseInfoRetriever _licenseInfoRetriever;

        public string Plan { get; private set; } = string.Empty;

        public string PlanDescription { get; private set; } = string.Empty;

        public CamtasiaPlanViewModel(ILicenseInfoRetriever licenseInfoRetriever)
        {
            _licenseInfoRetriever = licenseInfoRetriever ?? throw new ArgumentNullException(nameof(licenseInfoRetriever));
        }

        public void UpdatePlan()
        {
            string SubscriptionPlanName()
            {
                _ = _licenseInfoRetriever.GetLicenseInfo().ActivationType;
                var licenseDetails = _licenseInfoRetriever.GetLicensePlan();

                // If GetLicensePlan returns null, or a plan with no Name, this falls back to the
                // generic subscriber text formatted with the product name.
                return licenseDetails?.Name ??
                       string.Format(Resources.IDS_Account_Radiator_Camtasia_Subscriber, "Camtasia");
            }

            // Only Free and Paid produce a plan name; Maintenance and any other type leave it
            // empty. The plan lookup in the local function runs only in the Paid arm.
            Plan = _licenseInfoRetriever.GetLicenseInfo().LicenseType switch
            {
                LicenseType.Maintenance
                    => string.Empty,
                LicenseType.Free
                    => string.Format(Resources.IDS_Account_Radiator_CamtasiaEditor_Free, "Camtasia Editor", "Free"),
                LicenseType.Paid
                    => SubscriptionPlanName(),
                _ => string.Empty
            };

            // Only Free licenses get a description; every other type clears it.
            PlanDescription = _licenseInfoRetriever.GetLicenseInfo().LicenseType switch
            {
                LicenseType.Maintenance
                    => string.Empty,
                LicenseType.Free
                    => string.Format(Resources.IDS_Account_Radiator_CamtasiaEditor_Free_Description),
                LicenseType.Paid
                    => string.Empty,
                _ => string.Empty
            };

            // The private auto-property setters raise nothing themselves, so these calls are the
            // only change notification for the two values.
            OnPropertyChanged(nameof(Plan));
            OnPropertyChanged(nameof(PlanDescription));
        }
    }
}
