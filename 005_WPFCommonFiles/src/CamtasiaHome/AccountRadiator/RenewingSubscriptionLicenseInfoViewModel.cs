/*
 * Builds the license text for a renewing subscription from the license type fixed at construction,
 * so one instance always shows the same text.
 */
using InteropDependencies;
using InteropDependencies.Registration;
using NeverTranslateNS;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
    public class RenewingSubscriptionLicenseInfoViewModel : ViewModelBase
    {
        private readonly LicenseType _licenseType;

        public RenewingSubscriptionLicenseInfoViewModel(LicenseType licenseType)
        {
            _licenseType = licenseType;
        }

        public bool ExpiringSoon => false;

        public string LicenseText
        {
            get
            {
                // Paid uses the subscriber string and Maintenance uses the maintenance-subscriber
                // string, both with the product name. Free and any other type show an empty
                // string.
                return _licenseType switch
                {
                    LicenseType.Paid => string.Format(Resources.IDS_Account_Radiator_Camtasia_Subscriber, "Camtasia"),
                    LicenseType.Maintenance => string.Format(Resources.IDS_Maintenance_Subscriber, "Camtasia"),
                    _ => string.Empty,
                };
            }
        }

        public string ActionText => Resources.IDS_Account_Radiator_My_Account;
    }
}
