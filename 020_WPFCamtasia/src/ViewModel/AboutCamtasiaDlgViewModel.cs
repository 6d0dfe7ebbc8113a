/*
 * Backs an About dialog. It builds the header, body, legal and version text from license info that
 * it fetches again from a retriever on every property read, and it offers a command that refreshes
 * the license through a registration gate. Because the text is recomputed on demand, the view
 * stays current through PropertyChanged notifications alone. These are raised when a
 * license-cache-updated event arrives, after a successful refresh, and when the server environment
 * changes. The constructor subscribes to both sources, and Dispose detaches only the server
 * environment handler.
 */
using InteropDependencies.DevStageLive;
using InteropDependencies.Registration;
using CamtasiaGeneration.Constants;
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Input;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.DeploymentTool;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.License;
using WPFCommonFiles.Wrappers;
using WPFCommonViewModel.Command;
using WPFSharedFiles.Dialogs;
using WPFSharedFiles.Services;
using WPFCommonFiles.EnvironmentTargeting;

namespace WPFCamtasia.ViewModel
{
    using Properties = WPFElementsRes.Properties;
    using IRegistrationGate = InteropDependencies.Registration.IRegistrationGate;
    using LicenseType = InteropDependencies.Registration.LicenseType;
    using ServerEnvironment = InteropDependencies.DevStageLive.ServerEnvironment;

    /// <summary>
    /// Inherits the dialog button wiring from ReusableDialogViewModel and overrides only the
    /// secondary (Credits) button handler.
    /// </summary>
    public class AboutCamtasiaDlgViewModel : ReusableDialogViewModel, IDisposable
    {
        private readonly IRegistrationGate _registrationGate;
        private readonly IIdentityService _identityService;
        private readonly ILicenseInfoRetriever _licenseInfoRetriever;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;
        private readonly IDispatcherService _dispatcherService;
        private readonly IKeyboard _keyboard;
        private readonly IServerEnvironmentManager _serverEnvironmentManager;
        /// <summary>
        /// Assigned only in the constructor; when true, it hides the refresh button whatever the
        /// license type.
        /// </summary>
        private bool _isSOABuild;
        /// <summary>
        /// Guards RefreshLicense against re-entry and drives the refresh command's CanExecute.
        /// </summary>
        private bool _licenseIsRefreshing;

        /// <summary>
        /// Created lazily by RefreshLicenseCommand, so every read returns the same command
        /// instance.
        /// </summary>
        private ICommand _refreshLicenseCommand;

        public bool LicenseIsRefreshing
        {
            get => _licenseIsRefreshing;

            // Only RefreshLicense changes the flag, and it goes through SetProperty so bindings
            // are notified.
            private set => SetProperty(ref _licenseIsRefreshing, value);
        }

        public AboutCamtasiaDlgViewModel(IRegistrationGate registrationGate, IIdentityService identityService, ILicenseInfoRetriever licenseInfoRetriever, IReusableDialogWrapper reusableDialogWrapper, IDispatcherService dispatcherService, IEventAggregator eventAggregator, IKeyboard keyboard, IServerEnvironmentManager serverEnvironmentManager, bool isSOABuild)
        {
            // The primary button is OK and closes the dialog; the secondary button shows the
            // credits.
            HeaderText = string.Format(Properties.Resources.IDS_About_Camtasia, "Camtasia");
            PrimaryButtonText = Properties.Resources.IDS_OK;
            SecondaryButtonText = Properties.Resources.IDS_Credits;
            ShowWindowCloseButton = true;
            ShowCheckbox = false;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;

            _isSOABuild = isSOABuild;

            // Every dependency is null-checked here so the property getters below can use them
            // without further checks.
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _licenseInfoRetriever = licenseInfoRetriever ?? throw new ArgumentNullException(nameof(licenseInfoRetriever));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
            _dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
            _keyboard = keyboard ?? throw new ArgumentNullException(nameof(keyboard));
            _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));

            // The aggregator is not stored; it is needed only for the one subscription below.
            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }
            // The returned subscription token is not kept; the handler only re-raises
            // notifications for the license-derived properties.
            eventAggregator.GetEvent<LicenseInfoCacheUpdatedEvent>().Subscribe(OnLicenseInfoChanged);

            // Removed again in Dispose(true); without that call the manager keeps a reference to
            // this view model.
            _serverEnvironmentManager.ServerEnvironmentChanged += ServerEnvironmentManager_ServerEnvironmentChanged;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released, since the only cleanup is detaching a managed
        /// event handler.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _serverEnvironmentManager.ServerEnvironmentChanged -= ServerEnvironmentManager_ServerEnvironmentChanged;
            }
        }

        /// <summary>
        /// Bindings then re-read these three properties, and each getter queries the retriever
        /// again, so the values reflect the current cache.
        /// </summary>
        private void UpdateLicenseInfoProperties()
        {
            OnPropertyChanged(nameof(LicenseInfoHeader));
            OnPropertyChanged(nameof(LicenseInfoBody));
            OnPropertyChanged(nameof(ShouldShowRefreshButton));
        }
        /// <summary>
        /// Callback for handling a license info change event.
        /// </summary>
        /// <param name="licenseInfo">The newly updated CamtasiaLicenseInfo.</param>
        private void OnLicenseInfoChanged(CamtasiaLicenseInfo licenseInfo)
        {
            // The payload is ignored because the getters fetch the info themselves from the
            // retriever.
            UpdateLicenseInfoProperties();
        }

        public string LicenseInfoHeader
        {
            get
            {
                var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();
                // Trial and NoLicense share the trial header, Perpetual and business Subscription
                // delegate to helpers, a single-user Subscription gets a fixed header, and
                // Miscellaneous or any unknown type yields an empty string.
                switch (licenseInfo.LicenseType)
                {
                    case LicenseType.Trial:
                        return Properties.Resources.IDS_About_Trial_Header;
                    case LicenseType.NoLicense:
                        return Properties.Resources.IDS_About_Trial_Header;
                    case LicenseType.Perpetual:
                        return GetPerpetualHeader();
                    case LicenseType.Subscription:
                        return licenseInfo.IsBusinessLicense ? GetBusinessSubscriptionHeader() : Properties.Resources.IDS_About_Perpetual_Subscription_Single_Header;
                    case LicenseType.Miscellaneous:
                        return string.Empty;
                    default:
                        return string.Empty;
                }
            }
        }

        public string GetPerpetualHeader()
        {
            var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();
            // Certificate activation takes priority over the business flag; for example, a
            // business perpetual license activated by certificate still gets the passive header.
            if (licenseInfo.ActivationType == ActivationType.CertificateActivation)
            {
                return Properties.Resources.IDS_About_Passive_Header;
            }
            
            return licenseInfo.IsBusinessLicense ? Properties.Resources.IDS_About_Perpetual_Maintenance_Multi_Header : Properties.Resources.IDS_About_Perpetual_Maintenance_Single_Header;
        }

        private string GetBusinessSubscriptionHeader()
        {
            var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();
            // For example, an organization name of "X" gives the formatted licensed-to line, a
            // newline, then the business header; a null or empty name gives the header alone.
            if (!string.IsNullOrEmpty(licenseInfo.OrganizationName))
            {
                return string.Format(Properties.Resources.IDS_About_Business_LicensedTo, licenseInfo.OrganizationName) + Environment.NewLine + Properties.Resources.IDS_About_Perpetual_Subscription_Business_Header;
            }
            return Properties.Resources.IDS_About_Perpetual_Subscription_Business_Header;
        }

        public string LicenseInfoBody
        {
            get
            {
                return GetLicenseInfoBody();
            }
        }

        public string LegalInfoText => string.Format(Properties.Resources.IDS_About_Legalese, GeneratedConstants.BuildDateTimeUTC.Year);

        /// <summary>
        /// Version and build number are fixed literals; the build date uses the short date pattern
        /// "d" in the current culture.
        /// </summary>
        public string VersionText => string.Format(Properties.Resources.IDS_About_Version_BuildNumber,
                                                     "24.1.9",
                                                     "18134",
                                                     GeneratedConstants.BuildDateTimeUTC.ToString(NeverTranslateNS.NeverTranslateClass.NeverTranslate("d"), System.Globalization.CultureInfo.CurrentCulture));

        protected override void SecondaryButtonHandler()
        {
            // Shown with a plain WPF MessageBox rather than through the reusable dialog wrapper.
            MessageBox.Show(Properties.Resources.IDS_About_Credits,
                "ObsaDex Camtasia",
                MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Trial gives an expiry line, Perpetual gives activation plus optional maintenance lines,
        /// and Subscription gives activation plus expiry; every other license type gives an empty
        /// body.
        /// </summary>
        private string GetLicenseInfoBody()
        {
            var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();
            var licenseType = licenseInfo.LicenseType;

            var licenseInfoBodyString = string.Empty;

            if (licenseType == LicenseType.Trial)
            {
                // The Trial License only supports one day granularity, so this is just Now + N Days.
                var expirationDate = DateTime.Now.AddDays(_identityService.GetTrialDaysLeft());

                // Recomputed on each read; for example, 5 days left, read on the 10th, shows the
                // 15th.
                licenseInfoBodyString = string.Format(Properties.Resources.IDS_About_Expires, expirationDate.ToLongDateString());
            }
            else if (licenseType == LicenseType.Perpetual)
            {
                licenseInfoBodyString = GetActivationString();
                // With no maintenance ID, only the activation line is shown and the maintenance
                // expiry is not shown.
                if (!string.IsNullOrEmpty(licenseInfo.MaintID))
                {
                    licenseInfoBodyString += Environment.NewLine + string.Format(Properties.Resources.IDS_About_Maintenance_Id, licenseInfo.MaintID);
                    licenseInfoBodyString += Environment.NewLine + string.Format(Properties.Resources.IDS_About_Maintenance_Expires, licenseInfo.ExpirationDate.ToLongDateString());
                }
            }
            else if (licenseType == LicenseType.Subscription)
            {
                licenseInfoBodyString = GetActivationString();
                // Unlike Perpetual, a Subscription always shows its expiration date.
                licenseInfoBodyString += Environment.NewLine + string.Format(Properties.Resources.IDS_About_Expires, licenseInfo.ExpirationDate.ToLongDateString());
            }

            return licenseInfoBodyString;
        }

        /// <summary>
        /// Serial-number activation shows the key only under a deployment switch or while Ctrl is
        /// held, certificate activation shows fixed text, and any other activation type shows the
        /// signed-in user.
        /// </summary>
        private string GetActivationString()
        {
            var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();

            if (licenseInfo.ActivationType == ActivationType.SerialNumberActivation)
            {
                // Ctrl is sampled when the getter runs, so the key appears only if Ctrl is held
                // while the body is built or re-bound; pressing Ctrl later raises no notification.
                var ctrlPressed = _keyboard.IsKeyDown(Key.LeftCtrl) || _keyboard.IsKeyDown(Key.RightCtrl);

                // always show reg key if ctrl key pressed otherwise use extension to determine
                if (!(DeploymentSwitches.ShouldShowRegistrationKey() || ctrlPressed))
                {
                    return string.Empty;
                }

                return string.Format(Properties.Resources.IDS_About_Activated_By_Key, licenseInfo.Key);
            }
            else if (licenseInfo.ActivationType == ActivationType.CertificateActivation)
            {
                return Properties.Resources.IDS_About_Activated_By_Certificate;
            }

            return string.Format(Properties.Resources.IDS_About_Activated_By_User, _identityService.GetSignedInAs());
        }

        /// <summary>
        /// Shown only when the license is not a trial, not offline-activated, and this is not an
        /// SOA build; NoLicense therefore still shows the button.
        /// </summary>
        public bool ShouldShowRefreshButton
        {
            get
            {
                var licenseInfo = _licenseInfoRetriever.GetLicenseInfo();
                return licenseInfo.LicenseType != LicenseType.Trial && !licenseInfo.IsOfflineActivated && !_isSOABuild;
            }
        }

        private void RefreshLicense()
        {
            // Returns at once when a refresh is already running.
            if (LicenseIsRefreshing)
            {
                return;
            }

            LicenseIsRefreshing = true;
            // The gate returns its result directly, so the flag is true only for the length of
            // this call.
            var result = _registrationGate.RefreshLicense();
            LicenseIsRefreshing = false;

            // A negative result is treated as an error code: it is shown in a warning modal, and
            // the cache is left as it was.
            if (result < 0)
            {
                var format = string.Format(Properties.Resources.IDS_About_Refresh_Error_Body, result.ToString());
                _reusableDialogWrapper.ShowModal(format, MessageBoxContentImage.Warning);
            }
            else
            {
                // The cache is refreshed before the notifications are raised, so the re-read
                // getters see the new license data.
                _licenseInfoRetriever.RefreshLicenseInfoCache();
                UpdateLicenseInfoProperties();
            }
        }

        /// <summary>
        /// CanExecute is false while a refresh is running, matching the guard inside
        /// RefreshLicense.
        /// </summary>
        public ICommand RefreshLicenseCommand => _refreshLicenseCommand ?? (_refreshLicenseCommand = new RelayCommand(RefreshLicense, () => !LicenseIsRefreshing));

        /// <summary>
        /// A pass-through to the manager; the handler below raises the notification when the value
        /// changes.
        /// </summary>
        public ServerEnvironment ServerEnvironment => _serverEnvironmentManager.ServerEnvironment;

        private void ServerEnvironmentManager_ServerEnvironmentChanged(object sender, ServerEnvironmentChangedEventArgs e)
        {
            // Makes bindings re-read the pass-through property from the manager.
            OnPropertyChanged(nameof(ServerEnvironment));
        }
    }
}
