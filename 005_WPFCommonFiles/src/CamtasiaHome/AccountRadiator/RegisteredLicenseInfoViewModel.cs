/*
 * Builds the license line for a registered copy. It fills the product-type resource with the
 * product name and a single-user or multi-user label.
 */
using System;
using WPFCommonFiles.License;
using NeverTranslateNS;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
    public class RegisteredLicenseInfoViewModel : ViewModelBase
    {
        private readonly ILicenseInfoRetriever _licenseInfoRetriever;

        public RegisteredLicenseInfoViewModel(ILicenseInfoRetriever licenseInfoRetriever)
        {
            _licenseInfoRetriever = licenseInfoRetriever ?? throw new ArgumentNullException(nameof(licenseInfoRetriever));
        }

        public bool ExpiringSoon => false;

        /// <summary>
        /// The value is recomputed from the current license info on every read, but no change
        /// notification is raised for it.
        /// </summary>
        public string LicenseText => string.Format(Resources.IDS_Product_Type, "Camtasia", GetLicenseTypeString());

        private string GetLicenseTypeString()
        {
            return _licenseInfoRetriever.GetLicenseInfo().IsBusinessLicense ?
                Resources.IDS_Multi_User_License : Resources.IDS_Single_User_License;
        }
    }
}
