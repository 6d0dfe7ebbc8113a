/*
 * Backs the About dialog. It sets the shared dialog's header and button texts, then exposes
 * license, version, legal, server-environment and update-ring text for binding. The license header
 * and body are recomputed on each read from the license retriever, and fall back to the free texts
 * whenever the registration gate reports the registration as not valid. A license-cache event, a
 * successful refresh and a server-environment change each raise property-change notifications, so
 * bindings re-read those getters. The refresh command calls the gate synchronously and shows
 * negative result codes to the user; on success it reloads the cache before notifying. Dispose
 * detaches the server-environment handler.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using CamtasiaGeneration.Constants;
using EditionConstantsCS;
using IdentityIntegration;
using InteropDependencies.DevStageLive;
using InteropDependencies.Registration;
using NeverTranslateNS;
using Prism.Events;
using WPFCommonFiles.DetachableContainer;
using WPFCommonFiles.DeploymentTool;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.License;
using WPFCommonFiles.Updater;
using WPFCommonFiles.Wrappers;
using WPFSharedFiles.DeploymentTool;
using WPFSharedFiles.Dialogs;
using DataTypes = WPFCommonFiles.DataTypes;
using ICommand = System.Windows.Input.ICommand;
using Key = System.Windows.Input.Key;
using MessageBox = System.Windows.MessageBox;
using Res = WPFElementsRes.Properties.Resources;
using WPFCommonViewModel.Command;
using WPFCommonFiles.EnvironmentTargeting;
using IRegistrationGate = InteropDependencies.Registration.IRegistrationGate;

namespace WPFCamtasia.AboutCamtasia
{
    public class AboutCamtasiaDlgViewModel : ReusableDialogViewModel, IDisposable
    {
        readonly IRegistrationGate _registrationGate;
        readonly IIdentityService _identityService;
        readonly ILicenseInfoRetriever _licenseInfoRetriever;
        readonly IReusableDialogWrapper _reusableDialogWrapper;
        readonly IAboutCamtasiaDlgStringProvider _aboutCamtasiaDlgStringProvider;
        readonly IActivationErrorCodeHandler _activationErrorCodeHandler;
        readonly IKeyboard _keyboard;
        readonly IServerEnvironmentManager _serverEnvironmentManager;
        readonly IUpdaterConfig _updaterConfig;
        readonly IDeploymentSwitchProvider _deploymentSwitchProvider;
        readonly IEditionConstantsWrapper _editionConstantsWrapper;
        /// <summary>
        /// Set only in the constructor; when true, the refresh button stays hidden whatever the
        /// license is.
        /// </summary>
        bool _isSOABuild = false;

        /// <summary>
        /// Blocks re-entry into RefreshLicense and drives the refresh command's CanExecute; it is
        /// changed through SetProperty.
        /// </summary>
        bool _licenseIsRefreshing;
        public bool LicenseIsRefreshing
        {
            get => _licenseIsRefreshing;
            private set => SetProperty(ref _licenseIsRefreshing, value);
        }

        /// <summary>
        /// Every service argument and the event aggregator must be non-null, or
        /// ArgumentNullException is thrown; isSOABuild is stored as given. The header and button
        /// texts are fixed here: the primary button reads OK and the secondary button opens the
        /// credits.
        /// </summary>
        public AboutCamtasiaDlgViewModel( IRegistrationGate registrationGate, 
                                         IIdentityService identityService,
                                         ILicenseInfoRetriever licenseInfoRetriever, 
                                         IReusableDialogWrapper reusableDialogWrapper, 
                                         IAboutCamtasiaDlgStringProvider aboutCamtasiaDlgStringProvider, 
                                         IActivationErrorCodeHandler activationErrorCodeHandler, 
                                         IEventAggregator eventAggregator, 
                                         IKeyboard keyboard, 
                                         IServerEnvironmentManager serverEnvironmentManager, 
                                         IUpdaterConfig updaterConfig, 
                                         IDeploymentSwitchProvider deploymentSwitchProvider,
                                         IEditionConstantsWrapper editionConstantsWrapper,
                                         bool isSOABuild)
        {
            HeaderText = String.Format(Res.IDS_About_Camtasia, "Camtasia Editor");
            PrimaryButtonText = Res.IDS_OK;
            SecondaryButtonText = Res.IDS_Credits;
            ShowWindowCloseButton = true;
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;

            _isSOABuild = isSOABuild;
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _licenseInfoRetriever = licenseInfoRetriever ?? throw new ArgumentNullException(nameof(licenseInfoRetriever));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _aboutCamtasiaDlgStringProvider = aboutCamtasiaDlgStringProvider ?? throw new ArgumentNullException(nameof(aboutCamtasiaDlgStringProvider));
            _activationErrorCodeHandler = activationErrorCodeHandler ?? throw new ArgumentNullException(nameof(activationErrorCodeHandler));
            _keyboard = keyboard ?? throw new ArgumentNullException(nameof(keyboard));
            _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
            _updaterConfig = updaterConfig ?? throw new ArgumentNullException(nameof(updaterConfig));
            _deploymentSwitchProvider = deploymentSwitchProvider ?? throw new ArgumentNullException(nameof(deploymentSwitchProvider));
            _editionConstantsWrapper = editionConstantsWrapper ?? throw new ArgumentNullException(nameof(editionConstantsWrapper));

            // The aggregator is used only to subscribe, so it is checked here instead of being
            // kept in a field.
            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }
            // A license-cache update anywhere re-notifies the header, body and refresh-button
            // bindings; the handler ignores the payload because those getters fetch the license
            // info again.
            eventAggregator.GetEvent<LicenseInfoCacheUpdatedEvent>().Subscribe(OnLicenseInfoChanged);
            // Paired with the removal in Dispose(bool); until that runs, the manager's event holds
            // a reference to this view model.
            _serverEnvironmentManager.ServerEnvironmentChanged += ServerEnvironmentManager_ServerEnvironmentChanged;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed event handler is detached, and only when called from Dispose().
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _serverEnvironmentManager.ServerEnvironmentChanged -= ServerEnvironmentManager_ServerEnvironmentChanged;
            }
        }

        /// <summary>
        /// The three getters recompute from the retriever, so raising notifications is all that is
        /// needed here; no cached state has to be updated.
        /// </summary>
        void UpdateLicenseInfoProperties()
        {
            OnPropertyChanged( nameof( LicenseInfoHeader ) );
            OnPropertyChanged( nameof( LicenseInfoBody ) );
            OnPropertyChanged(nameof(ShouldShowRefreshButton));
        }

        void OnLicenseInfoChanged( CamtasiaLicenseInfo licenseInfo )
        {
            UpdateLicenseInfoProperties();
        }

        public string LicenseInfoHeader
        {
            get
            {
                var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();
                // A registration the gate reports as not valid forces the Free texts even when the
                // cached license says otherwise. For example, a PerpetualMaintenance license with
                // a failed gate check shows the free header.
                var licenseType = _registrationGate.IsRegistrationValid() ? licenseInfo.LicenseType : LicenseType.Free;

                switch ( licenseType )
                {
                    case LicenseType.Free:
                        return _aboutCamtasiaDlgStringProvider.Header;
                    case LicenseType.PerpetualMaintenance:
                        // Business licenses get the multi-user header; all others get the
                        // single-user header.
                        return licenseInfo.IsBusinessLicense ? Res.IDS_About_Perpetual_Maintenance_Multi_Header : Res.IDS_About_Perpetual_Maintenance_Single_Header;
                    case LicenseType.PerpetualSubscription:
                        return licenseInfo.IsBusinessLicense ? GetBusinessSubscriptionHeader() : Res.IDS_About_Perpetual_Subscription_Single_Header;
                    // Invalid and any type not listed produce an empty header.
                    case LicenseType.Invalid:
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Puts a "licensed to" line above the business subscription header when an organization
        /// name is present; a null or empty name yields the header alone.
        /// </summary>
        string GetBusinessSubscriptionHeader()
        {
            var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();
            if ( !string.IsNullOrEmpty(licenseInfo.OrganizationName) )
            {
                return string.Format(Res.IDS_About_Business_LicensedTo, licenseInfo.OrganizationName) + Environment.NewLine + Res.IDS_About_Perpetual_Subscription_Business_Header; 
            }
            return Res.IDS_About_Perpetual_Subscription_Business_Header;
        }

        public string LicenseInfoBody => GetLicenseInfoBody();

        public string LegalInfoText => string.Format(Res.IDS_About_Legalese, GeneratedConstants.BuildDateTimeUTC.Year);
        /// <summary>
        /// The build date is formatted with the current culture's short date pattern "d".
        /// </summary>
        public string VersionText => string.Format(Res.IDS_About_Version_BuildNumber, GeneratedConstants.BuildVersion, GeneratedConstants.BuildNumber, GeneratedConstants.BuildDateTimeUTC.ToString("d".NeverTranslate(), CultureInfo.CurrentCulture));

        /// <summary>
        /// The secondary (Credits) button shows the credits text in a message box with an OK button
        /// only.
        /// </summary>
        protected override void SecondaryButtonHandler()
        {
            MessageBox.Show(Res.IDS_About_Credits, "Camtasia Editor", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        string GetLicenseInfoBody()
        {
            var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();
            // This is the same gate check as in LicenseInfoHeader, so the header and body choose
            // their texts the same way.
            var licenseType = _registrationGate.IsRegistrationValid() ? licenseInfo.LicenseType : LicenseType.Free;

            switch ( licenseType )
            {
                case LicenseType.Free:
                    return _aboutCamtasiaDlgStringProvider.BodyText;

                case LicenseType.PerpetualMaintenance:
                {
                    // The activation line can be empty (key activation with the key hidden); in
                    // that case the maintenance lines begin with a line break.
                    var bodyString = GetActivationString();
                    // The maintenance ID and expiry lines are added only together, and only when
                    // an ID exists.
                    if ( !string.IsNullOrEmpty(licenseInfo.MaintID) )
                    {
                        bodyString += Environment.NewLine + string.Format(Res.IDS_About_Maintenance_Id, licenseInfo.MaintID);
                        bodyString += Environment.NewLine + string.Format(Res.IDS_About_Maintenance_Expires, licenseInfo.ExpirationDate.ToLongDateString());
                    }

                    return bodyString;
                }

                case LicenseType.PerpetualSubscription:
                {
                    var bodyString = GetActivationString();
                    // Subscriptions always append the expiry date, formatted by ToLongDateString
                    // in the current culture.
                    bodyString += Environment.NewLine + string.Format(Res.IDS_About_Expires, licenseInfo.ExpirationDate.ToLongDateString());

                    return bodyString;
                }
            }

            // Reached for Invalid and for any other license type.
            return string.Empty;
        }

        /// <summary>
        /// Builds the activation line. Subscription activations name the signed-in user, with the
        /// plan name above it when one is known. Key and certificate activations show the key only
        /// when the deployment switch allows it or a Ctrl key is held at the moment this runs.
        /// </summary>
        string GetActivationString()
        {
            var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();

            if ( licenseInfo.ActivationType == ActivationType.SubscriptionActivation )
            {
                var activationString = string.Format( Res.IDS_About_Activated_By_User, _identityService.GetSignedInAs() );
                // A null plan, or a plan with an empty name, leaves only the activation line.
                var licenseName = _licenseInfoRetriever.GetLicensePlan()?.Name;
                if ( !String.IsNullOrEmpty( licenseName ) )
                {
                    return licenseName + Environment.NewLine + activationString;
                }

                return activationString;
            }

            // Either Ctrl key counts; the key state is read each time the body getter is
            // evaluated.
            bool controlDown= _keyboard.IsKeyDown(Key.LeftCtrl) || _keyboard.IsKeyDown(Key.RightCtrl);
            bool shouldShowKey = (DeploymentSwitches.ShouldShowRegistrationKey() || controlDown );

            if ( licenseInfo.ActivationType == ActivationType.KeyActivation )
            {
                // With key activation and the key hidden, the result is empty, so no activation
                // text appears at all.
                if (!shouldShowKey)
                {
                    return string.Empty;
                }
                return string.Format(Res.IDS_About_Activated_By_Key, licenseInfo.Key);
            }
            // Any other activation type gets the certificate text, either plain or the variant
            // that shows the key.
            if ( !shouldShowKey )
            {
                return Res.IDS_About_Activated_By_Certificate;
            }
            return string.Format(Res.IDS_About_Activated_By_Certificate_Show_Key, licenseInfo.Key);
        }

        /// <summary>
        /// Unlike the header and body, this reads the cached license type directly and does not
        /// consult the registration gate.
        /// </summary>
        public bool ShouldShowRefreshButton
        {
            get
            {
                var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();
                return licenseInfo.LicenseType != LicenseType.Free && !licenseInfo.IsOfflineActivated && !_isSOABuild;
            }
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. The flag is cleared before the result is
        /// handled, so any error dialog opens after the refresh is no longer marked as running.
        /// </summary>
        void RefreshLicense()
        {
            if ( LicenseIsRefreshing )
            {
                return;
            }

            LicenseIsRefreshing = true;
            var result = _registrationGate.RefreshLicense();
            LicenseIsRefreshing = false;

            // Negative codes are failures; zero and positive codes take the success path, which
            // reloads the cache.
            if ( (int) result < 0 )
            {
                // A seat-limit failure goes to the activation error handler, which is told whether
                // this was a subscription activation and is given the main window. The seat is
                // then returned to the server, and the generic error dialog is skipped.
                if ( result == ActivationErrorCode.SeatLimitReached )
                {
                    var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();
                    _activationErrorCodeHandler.HandleActivationErrorCode(result, licenseInfo.ActivationType == ActivationType.SubscriptionActivation, Application.Current.MainWindow);
                    _registrationGate.ReturnLicenseSeatToServer();
                    return;
                }

                // Other failures show the enum name of the code in a warning dialog.
                string message = string.Format( Res.IDS_About_Refresh_Error_Body, result.ToString() );
                _reusableDialogWrapper.ShowModal( message, WPFCommonFiles.DataTypes.MessageBoxContentImage.Warning );
            }
            else
            {
                // The cache is reloaded before notifying, so the getters read the refreshed
                // license.
                _licenseInfoRetriever.RefreshLicenseInfoCache();
                UpdateLicenseInfoProperties();
            }
        }

        ICommand _refreshLicenseCommand;
        /// <summary>
        /// Created once, on first read; CanExecute is false while a refresh is running.
        /// </summary>
        public ICommand RefreshLicenseCommand => _refreshLicenseCommand ?? (_refreshLicenseCommand = new RelayCommand(RefreshLicense, () => !LicenseIsRefreshing));

        /// <summary>
        /// Reads the manager's current environment; the handler below only re-raises change
        /// notification for this property.
        /// </summary>
        public ServerEnvironment ServerEnvironment => _serverEnvironmentManager.ServerEnvironment;
        void ServerEnvironmentManager_ServerEnvironmentChanged( object sender, ServerEnvironmentChangedEventArgs e )
        {
            OnPropertyChanged( nameof( ServerEnvironment ) );
        }

        /// <summary>
        /// Maps the updater's ring to display text; any ring other than GA or Delayed shows
        /// nothing.
        /// </summary>
        public string UpdateRingText
        {
            get
            {
                switch (_updaterConfig.UpdateRing)
                {
                    case TorroTro.Ring.GA:
                        return Res.IDS_About_Update_Ring_Standard;
                    case TorroTro.Ring.Delayed:
                        return Res.IDS_About_Update_Ring_Delayed;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// The ring text is shown only when automatic update checks are on in the config, the
        /// deployment switch allows update checks, and the edition enables the updater.
        /// </summary>
        public bool ShouldShowUpdateRingText
        {
            get
            {
                return _updaterConfig.EnableAutomaticUpdateCheck && _deploymentSwitchProvider.IsCheckForUpdatesAllowed() && _editionConstantsWrapper.EnableUpdater;
            }
        }
    }
}
