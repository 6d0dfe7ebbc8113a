/*
 * Keeps the latest license information from the registration gate so that readers need not query
 * it each time. The value is fetched lazily on first read. It is then replaced whenever the gate
 * reports an activation change, a validated key or new license info, or the mediator reports a
 * license state change. Each replacement raises LicenseInfoCacheUpdated.
 */
using System;
using InteropDependencies.Registration;
using WPFCommonFiles.License;

namespace WPFCommonFiles.CamtasiaHome
{
    public class LicenseInfoCache : ILicenseInfoCache
    {
        public event EventHandler LicenseInfoCacheUpdated;

        public CamtasiaLicenseInfo LicenseInfo
        {
            // If the gate returns null, nothing is cached and the next read queries it again.
            get { return _licenseInfoCache ?? (_licenseInfoCache = _registrationGate.GetLicenseInfo()); }
            private set { _licenseInfoCache = value; }
        }

        public LicenseInfoCache(IRegistrationGate registrationGate, ILicenseStateMediator licenseStateMediator)
        {
            _registrationGate = registrationGate ?? throw new ArgumentNullException("registrationGate");
            _licenseStateMediator = licenseStateMediator ?? throw new ArgumentNullException("licenseStateMediator");

            _registrationGate.ActivationStateChanged += OnRegistrationInfoChanged;
            _registrationGate.KeyValidated += OnRegistrationInfoChanged;
            _registrationGate.LicenseInfoChanged += OnLicenseInfoChanged;
            _licenseStateMediator.LicenseStateChanged += OnLicenseStateChanged;
        }

        private void OnRegistrationInfoChanged(object sender, EventArgs e)
        {
            UpdateLicenseInfoCache(_registrationGate.GetLicenseInfo());
        }

        private void OnLicenseStateChanged(object sender, EventArgs e)
        {
            UpdateLicenseInfoCache(_registrationGate.GetLicenseInfo());
        }

        private void OnLicenseInfoChanged(object sender, LicenseInfoChangedEventArgs e)
        {
            // Uses the info carried by the event instead of querying the gate again.
            UpdateLicenseInfoCache(e.LicenseInfo);
        }

        private void UpdateLicenseInfoCache(CamtasiaLicenseInfo licenseInfo)
        {
            LicenseInfo = licenseInfo;
            // Raised after the field is set, so handlers reading LicenseInfo see the new value; it
            // fires even when the value is unchanged.
            LicenseInfoCacheUpdated?.Invoke(this, EventArgs.Empty);
        }

        private readonly IRegistrationGate _registrationGate;
        private readonly ILicenseStateMediator _licenseStateMediator;
        private CamtasiaLicenseInfo _licenseInfoCache;
    }
}
