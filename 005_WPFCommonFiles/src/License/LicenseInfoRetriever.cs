/*
 * Exposes license info, features and plan from the registration gate, and relays the gate's change
 * notifications onto the Prism event aggregator. A validated key makes the retriever ask the gate
 * to refresh. A license-info change is republished as LicenseInfoCacheUpdatedEvent, and a plan
 * change as LicensePlanUpdatedEvent. The getters call the gate on every read rather than keeping a
 * local copy. Dispose detaches all three gate handlers, after which nothing more is relayed.
 */
using InteropDependencies.Registration;
using Prism.Events;
using System;
using System.Collections.Generic;

namespace WPFCommonFiles.License
{
    public class LicenseInfoRetriever : ILicenseInfoRetriever, IDisposable
    {
        private readonly IRegistrationGate _registrationGate;
        private readonly IEventAggregator _eventAggregator;

        public CamtasiaLicenseInfo GetLicenseInfo() => _registrationGate.GetLicenseInfo();

        public IEnumerable<LicenseFeature> GetLicenseFeatures()
        {
            return _registrationGate.GetLicenseFeatures();
        }

        public LicensePlan GetLicensePlan()
        {
            return _registrationGate.GetLicensePlan();
        }

        /// <summary>
        /// Subscribes to three gate events; Dispose(true) removes each of them so the gate no
        /// longer calls back into this instance.
        /// </summary>
        public LicenseInfoRetriever(IRegistrationGate registrationGate, IEventAggregator eventAggregator)
        {
            _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
            _registrationGate.KeyValidated += OnRegistrationInfoChanged;
            _registrationGate.LicenseInfoChanged += OnLicenseInfoChanged;
            _registrationGate.LicensePlanChanged += OnLicensePlanChanged;

            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        }

        public void RefreshLicenseInfoCache()
        {
            _registrationGate.RefreshLicenseInfo();
        }

        /// <summary>
        /// A validated key does not publish anything directly; publishing happens only through the
        /// gate's LicenseInfoChanged event, if the refresh causes the gate to raise it.
        /// </summary>
        private void OnRegistrationInfoChanged(object sender, EventArgs e)
        {
            RefreshLicenseInfoCache();
        }

        private void OnLicenseInfoChanged(object sender, LicenseInfoChangedEventArgs e)
        {
            UpdateLicenseInfoCache(e.LicenseInfo);
        }

        private void UpdateLicenseInfoCache(CamtasiaLicenseInfo licenseInfo)
        {
            _eventAggregator.GetEvent<LicenseInfoCacheUpdatedEvent>().Publish(licenseInfo);
        }

        private void OnLicensePlanChanged(object sender, LicensePlanChangedEventArgs e)
        {
            _eventAggregator.GetEvent<LicensePlanUpdatedEvent>().Publish(e.LicensePlan);
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work; a call with false unhooks nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _registrationGate.KeyValidated -= OnRegistrationInfoChanged;
                _registrationGate.LicenseInfoChanged -= OnLicenseInfoChanged;
                _registrationGate.LicensePlanChanged -= OnLicensePlanChanged;
            }
        }

        #endregion
    }
}
