using System;
using System.Windows.Input;
using InteropDependencies.Registration;
using Prism.Mvvm;
using WPFCommonFiles.Identity;
using ElementsRes = WPFElementsRes.Properties.Resources;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
    /// <summary>
    /// The base License Info View Model
    /// </summary>
    public class LicenseInfoViewModel : BindableBase
    {
        /// <summary>
        /// Both services are required; the constructor rejects null, so subclasses can read them
        /// without checks.
        /// </summary>
        protected ILicenseInfoCache LicenseInfoCache { get; }
        
        protected IIdentityService IdentityService { get; } 

        public LicenseInfoViewModel(IIdentityService identityService, ILicenseInfoCache licenseInfoCache)
        {
            IdentityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            LicenseInfoCache = licenseInfoCache ?? throw new ArgumentNullException(nameof(licenseInfoCache));
        }

        /// <summary>
        /// if the current product is a maintenance subscriber
        /// </summary>
        /// <remarks>
        /// Used to determine if maintenance view should be shown
        /// or based view
        /// </remarks>
        public virtual bool IsMaintenanceSubscriber => false;

        /// <summary>
        /// If the current product is in evaluation mode
        /// </summary>
        /// <remarks>
        /// Used to determine if certain features should be enabled/disabled
        /// </remarks>
        public virtual bool IsEvaluating => false;

        /// <summary>
        /// If the product WillExpire / does not auto renew
        /// </summary>
        /// <remarks>
        /// Used to determine if certain actions / features should be shown
        /// </remarks>
        public virtual bool WillExpire => false;

        /// <summary>
        /// The primary license string to be displayed
        /// </summary>
        public virtual string LicensePrimaryText
        {
            // The product name and version are fixed arguments; the resource format is expected to
            // take three placeholders, the third being the licence type text.
            get
            {
                return string.Format(
                    ElementsRes.IDS_Product_Type,
                    "Camtasia",
                    "2022",
                    GetLicenseTypeString());
            }
        }

        /// <summary>
        /// The secondary license string to be displayed
        /// </summary>
        public virtual string LicenseSecondaryText => string.Empty;

        /// <summary>
        /// The primary action button display string
        /// </summary>
        public virtual string ActionPrimaryText => ElementsRes.IDS_Subscribe_Now;

        /// <summary>
        /// The secondary action button string
        /// </summary>
        public virtual string ActionSecondaryText => string.Empty;

        /// <summary>
        /// The command to execute for the action button
        /// </summary>
        public virtual ICommand ActionCommand { get; }

        /// <summary>
        /// The total length of time the product's subscription lasts
        /// </summary>
        public virtual int TotalDays => 0;

        /// <summary>
        /// The amount of time remaining until the product expires
        /// </summary>
        public virtual int DaysRemaining => 0;

        /// <summary>
        /// If the view progress bar for the maintenance / expiration progress should
        /// be shown
        /// </summary>
        public virtual bool ShouldShowProgress => false;

        /// <summary>
        /// The threshold for the amount of days remaining in order to display the "expiring soon" view
        /// </summary>
        public virtual int ExpiringSoonDaysThreshold => 0;
        /// <summary>
        /// Strictly less than: with a threshold of 44, 43 days left counts as expiring soon and 44
        /// does not. The base values 0 and 0 make this false.
        /// </summary>
        public virtual bool ExpiringSoon => DaysRemaining < ExpiringSoonDaysThreshold;

        /// <summary>
        /// Gets the localized string to display for the license type
        /// </summary>
        private string GetLicenseTypeString()
        {
            // Any licence type not listed maps to an empty string, which leaves the third
            // placeholder of the primary text blank.
            switch (LicenseInfoCache.LicenseInfo.LicenseType)
            {
                case LicenseType.eTRIAL_LICENSE:
                    return ElementsRes.IDS_Trial_License;

                case LicenseType.eSINGLE_USER_LICENSE:
                    return ElementsRes.IDS_Single_User_License;

                case LicenseType.eMULTI_USER_LICENSE:
                    return ElementsRes.IDS_Multi_User_License;

                case LicenseType.eACADEMIC_LICENSE:
                    return ElementsRes.IDS_Academic_License;

                default:
                    return string.Empty;
            }
        }
    }
}
