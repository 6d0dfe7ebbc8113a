/*
 * Holds license info from a registration gate. It loads the info lazily on first read and replaces
 * it when the gate raises key-validated or license-changed, or when the aggregator publishes a
 * license-state-changed event. Each replacement is republished as a cache-updated event, and
 * Dispose detaches all three subscriptions.
 */
using System;
using InteropDependencies.Registration;
using Prism.Events;

namespace WPFCommonFiles.License
{
public class LicenseInfoCache : ILicenseInfoCache, IDisposable
{
    private readonly IRegistrationGate _registrationGate;
    private readonly IEventAggregator _eventAggregator;
    private CamtasiaLicenseInfo _licenseInfoCache;

    public CamtasiaLicenseInfo LicenseInfo
    {
        get
        {
            // A null field triggers a fetch, so a null result from the gate is not kept and is
            // fetched again on the next read.
            return _licenseInfoCache ??
                   (_licenseInfoCache = _registrationGate.GetLicenseInfo());
        }

        private set
        {
            _licenseInfoCache = value;
        }
    }

    public LicenseInfoCache(IRegistrationGate registrationGate,
                            IEventAggregator eventAggregator)
    {
        if (registrationGate == null)
            throw new ArgumentNullException("registrationGate");

        _registrationGate = registrationGate;
        _registrationGate.KeyValidated += OnRegistrationInfoChanged;
        _registrationGate.LicenseInfoChanged += OnLicenseInfoChanged;

        if (eventAggregator == null)
            throw new ArgumentNullException("eventAggregator");

        _eventAggregator = eventAggregator;
        _eventAggregator.GetEvent<LicenseStateChangedEvent>().Subscribe(RefreshLicenseInfoCache);
    }

    public void RefreshLicenseInfoCache()
    {
        // Asks the gate directly instead of reading the property, so an already cached value never
        // skips the refresh.
        UpdateLicenseInfoCache(_registrationGate.GetLicenseInfo());
    }

    private void OnRegistrationInfoChanged(object sender, EventArgs e)
    {
        RefreshLicenseInfoCache();
    }

    private void OnLicenseInfoChanged(object sender, LicenseInfoChangedEventArgs e)
    {
        // Takes the info carried by the event rather than querying the gate again.
        UpdateLicenseInfoCache(e.LicenseInfo);
    }

    private void UpdateLicenseInfoCache(CamtasiaLicenseInfo licenseInfo)
    {
        LicenseInfo = licenseInfo;

        // Publishes on every update, including a null or unchanged value.
        _eventAggregator.GetEvent<LicenseInfoCacheUpdatedEvent>().Publish(licenseInfo);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The false path releases nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            _registrationGate.KeyValidated -= OnRegistrationInfoChanged;
            _registrationGate.LicenseInfoChanged -= OnLicenseInfoChanged;

            _eventAggregator.GetEvent<LicenseStateChangedEvent>().Unsubscribe(RefreshLicenseInfoCache);
        }
    }
}
}
