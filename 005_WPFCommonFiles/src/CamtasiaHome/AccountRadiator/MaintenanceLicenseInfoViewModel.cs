/*
 * Adapts the base license view model for maintenance subscribers, taking every displayed string
 * and the progress state from the cached license's maintenance expiration date and auto-renew
 * flag. WillExpire gates the rest: when maintenance auto-renews, ExpiringSoon and
 * ShouldShowProgress are false, the secondary action text is empty, and the primary action never
 * offers renewal.
 */
using System;
using ElementsRes = WPFElementsRes.Properties.Resources;

namespace WPFCommonFiles.CamtasiaHome.AccountRadiator
{
    /// <summary>
    /// The view model for Maintenance Subscribers
    /// </summary>
    public class MaintenanceLicenseInfoViewModel : LicenseInfoViewModel
    {
        public MaintenanceLicenseInfoViewModel(Identity.IIdentityService identityService, ILicenseInfoCache licenseInfoCache)
            : base(identityService, licenseInfoCache)
        {
        }
        
        /// <inheritdoc />
        public override bool IsMaintenanceSubscriber => true;

        /// <inheritdoc />
        public override bool WillExpire => !LicenseInfoCache.LicenseInfo.MaintenanceIsAutoRenewing;

        /// <inheritdoc />
        public override string LicensePrimaryText => GetMaintenanceDaysRemainingString();
        
        /// <inheritdoc />
        public override string LicenseSecondaryText
        {
            get
            {
                return string.Format(ElementsRes.IDS_Maintenance_Subscriber, "Camtasia");
            }
        }

        /// <inheritdoc />
        public override string ActionPrimaryText
        {
            get
            {
                // Renewal is offered only when maintenance does not auto-renew and fewer than 44
                // days remain; for example, 43 days shows Renew Now and 44 shows the subscription
                // text.
                if (WillExpire && ExpiringSoon)
                {
                    return ElementsRes.IDS_Renew_Now;
                }

                return ElementsRes.IDS_More_About_Subscription;
            }
        }

        /// <inheritdoc />
        public override string ActionSecondaryText
        {
            get
            {
                return WillExpire ? GetMaintenanceDaysRemainingString() : string.Empty;
            }
        }

        /// <inheritdoc />
        public override int TotalDays => 365;

        /// <inheritdoc />
        public override int DaysRemaining
        {
            get
            {
                // Both dates are cut to midnight so the difference counts whole calendar days, and
                // a past end date gives a negative span that Math.Max turns into 0.
                var maintenanceEndDate = LicenseInfoCache.LicenseInfo.MaintExpirationDate.Date;
                var currentDate = DateTime.Now.Date;
                return Math.Max(0, (maintenanceEndDate - currentDate).Days);
            }
        }

        /// <inheritdoc />
        public override bool ShouldShowProgress => WillExpire;

        /// <inheritdoc />
        public override int ExpiringSoonDaysThreshold => 44;

        /// <inheritdoc />
        public override bool ExpiringSoon => !WillExpire ? false : base.ExpiringSoon;

        /// <summary>
        /// If the current product's maintenance has expired
        /// </summary>
        private bool MaintenanceHasExpired => WillExpire && DateTime.Now > LicenseInfoCache.LicenseInfo.MaintExpirationDate;

        /// <summary>
        /// Gets the localized string of the days remaining, replacing it with "Expired" if maintenance has expired
        /// </summary>
        private string GetMaintenanceDaysRemainingString()
        {
            // Expiry compares the full timestamp rather than calendar dates, so on the last day
            // DaysRemaining already reads 0 but the text only becomes Expired once the expiration
            // time of day has passed; auto-renewing maintenance never shows Expired.
            return MaintenanceHasExpired ? ElementsRes.IDS_Expired : string.Format(ElementsRes.IDS_Maintenance_Days_Remaining, DaysRemaining);
        }
    }
}
