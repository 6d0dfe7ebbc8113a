/*
 * Gates access to the asset service in two steps. CheckSignedIn makes sure a user is signed in and
 * offers a sign-in prompt when needed. CheckHasAssetEntitlementAsync asks the service for the
 * user's entitlements and reacts to the answer, but it refuses early when nobody is signed in, so
 * a caller that wants the prompt calls CheckSignedIn first. A private helper turns the entitlement
 * lookup into a three-way status, which keeps a failed request apart from a real lack of
 * entitlement. Each status leads to a different dialog, log entry or analytics event.
 */
using WPFCommonFiles.Analytics;
using WPFCommonFiles.AssetService.Data;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using SharedManagedTypes.Logging;

namespace WPFCommonFiles.AssetService
{
    public class AssetServiceAccessValidator  : IAssetServiceAccessValidator
    {
        private readonly IAssetService _assetService;
        private readonly IIdentityService _identityService;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IErrorLogger _errorLogger;
        private readonly InteropDependencies.ExternalWebAccess.IUrlLauncherGate _urlLauncherGate;
        private readonly IAssetServiceAnalyticsEventTracker _assetServiceAnalyticsEventTracker;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;

        public AssetServiceAccessValidator(
            IAssetService assetService,
            IIdentityService identityService,
            IReusableDialogWrapper reusableDialogWrapper,
            IErrorLogger errorLogger,
            InteropDependencies.ExternalWebAccess.IUrlLauncherGate urlLauncherGate,
            IAssetServiceAnalyticsEventTracker assetServiceAnalyticsEventTracker,
            IApplicationMainWindowWrapper applicationMainWindowWrapper)
        {
            _assetService = assetService ?? throw new ArgumentNullException(nameof(assetService));
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _assetServiceAnalyticsEventTracker =
                assetServiceAnalyticsEventTracker ?? throw new ArgumentNullException(nameof(assetServiceAnalyticsEventTracker));
            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
        }

        /// <summary>
        /// Returns whether the user ends up signed in. If sign-in is disabled, it shows a warning
        /// and returns false. An existing session returns true with no UI. Otherwise the user is
        /// asked, and cancelling returns false.
        /// </summary>
        public bool CheckSignedIn()
        {
            if (!_identityService.IsSignInEnabled())
            {
                 _reusableDialogWrapper.ShowModal("Camtasia Editor", 
                    string.Format(Resources.IDS_Disabled_Sign_In,"ObsaDex"), Resources.IDS_OK, 
                    DataTypes.MessageBoxContentImage.Warning);

                return false;
            }

            if (_identityService.IsSignedIn())
            {
                return true;
            }
            

            if (!_reusableDialogWrapper.ShowModal(Resources.IDS_SignInRequired_HeaderText,
                    Resources.IDS_SignInRequired_BodyText, Resources.IDS_SignIn_ButtonText, Resources.IDS_Cancel,
                    DataTypes.MessageBoxContentImage.Information, null, null))
            {
                return false;
            }

            // Sign-in failures are logged and swallowed. The result below re-reads the session
            // state, so a failed or abandoned sign-in yields false rather than an exception.
            try
            {
                _identityService.SignIn();
            }
            catch (Exception ex)
            {
                _errorLogger.LogException(ex);
            }

            return _identityService.IsSignedIn();
        }

        /// <summary>
        /// Entitlement records are matched on this product name with case-sensitive string
        /// equality.
        /// </summary>
        public const string Entitlement_ProductName = "MotionAssets";

        /// <summary>
        /// Keeping CouldNotVerify apart from NotEntitled lets a token or network failure show an
        /// error instead of the purchase offer.
        /// </summary>
        enum EntitlementCheckStatus
        {
            NotEntitled,
            Entitled,
            CouldNotVerify,
        }
        
        /// <summary>
        /// Fetches the entitlements with the current access token, and any exception from either
        /// call becomes CouldNotVerify after logging. Only the first record whose Product matches
        /// is considered. It counts if it never expires or if local time is still before its
        /// expiry. So an expiry date of yesterday gives NotEntitled, and no matching record does
        /// too.
        /// </summary>
        private async Task<EntitlementCheckStatus> GetEntitledToPaidAssetsAsync()
        {
            EntitlementsResult? entitlements = null;
            try
            {
                var accessToken = _identityService.GetAccessToken();
                entitlements = await _assetService.GetEntitlementsAsync(accessToken);
            }
            catch (Exception ex)
            {
                _errorLogger.LogException(ex);
                return EntitlementCheckStatus.CouldNotVerify;
            }
            var matchingEntitlement = entitlements.Data
                .FirstOrDefault(entitlement => entitlement.Product == Entitlement_ProductName);

            if (matchingEntitlement != null)
            {
                if (!matchingEntitlement.Expires || DateTime.Now < matchingEntitlement.ExpirationDate)
                {
                    return EntitlementCheckStatus.Entitled;
                }
            }

            return EntitlementCheckStatus.NotEntitled;
        }

        /// <summary>
        /// Returns true only for the Entitled status. With no signed-in user it returns false
        /// without contacting the service or showing anything.
        /// </summary>
        public async Task<bool> CheckHasAssetEntitlementAsync()
        {
            if (!_identityService.IsSignedIn())
            {
                return false;
            }

            var entitlementCheckStatus = await GetEntitledToPaidAssetsAsync();
            switch (entitlementCheckStatus)
            {
                // Not entitled: records the upsell in analytics, then shows the asset-access web
                // page in a modal that is owned by the main window and kept off the taskbar.
                case EntitlementCheckStatus.NotEntitled:
                {
                    _assetServiceAnalyticsEventTracker.PremiumAssetUpsellDisplayed();
                    var url = _urlLauncherGate.GetRedirectUrl(InteropDependencies.ExternalWebAccess.UrlLauncherTarget.AssetServiceAssetAccess);
                    _reusableDialogWrapper.ShowWebViewModal(url, _applicationMainWindowWrapper.Window, showInTaskbar: false);
                    break;
                }
                case EntitlementCheckStatus.CouldNotVerify:
                    _reusableDialogWrapper.ShowModal(Resources.IDS_AssetService_Download_Failed_To_Start, DataTypes.MessageBoxContentImage.Error);
                    _errorLogger.LogError("Could not verify Asset Service entitlement. Possibly no internet connection");
                    break;
            }

            return entitlementCheckStatus == EntitlementCheckStatus.Entitled;
        }
    }
}
