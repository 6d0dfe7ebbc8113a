/*
 * Keeps the analytics gate's identifier in step with the user's sign-in state. The constructor
 * hooks two identity-service events and the Prism PreferencesUpdatedEvent. Every one of these
 * leads to UpdateObsaDexId, which reads the current sign-in state at that moment and pushes the
 * matching identifier to the gate.
 */
using InteropDependencies.Analytics;
using Prism.Events;
using System;
using WPFCommonFiles.Events;
using WPFCommonFiles.Identity;

namespace WPFCommonFiles.Analytics {
	public class ObsaDexIDAnalyticsUpdater {
		private readonly IAnalyticsGate _analyticsGate;
		private readonly IIdentityService _identityService;
		private readonly IEventAggregator _eventAggregator;

		public ObsaDexIDAnalyticsUpdater(
			IAnalyticsGate analyticsGate,
			IIdentityService identityService,
			IEventAggregator eventAggregator) {
			_analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
			_identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
			_eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

			_identityService.SignInAuthenticationCompleted += IdentityServiceSignInAuthenticationCompleted;
			_identityService.SignInRefreshed += IdentityServiceSignInRefreshed;
			_eventAggregator.GetEvent<PreferencesUpdatedEvent>().Subscribe(UpdateObsaDexId);
		}

		private void IdentityServiceSignInAuthenticationCompleted(object sender, EventArgs e) {
			UpdateObsaDexId();
		}

		private void IdentityServiceSignInRefreshed(object sender, EventArgs e) {
			UpdateObsaDexId();
		}

		private void UpdateObsaDexId() {
			string obsaDexId = string.Empty;
			// When the user is not signed in, the identifier is never requested. The empty string
			// set above is sent instead, so the gate is still updated.
			if (_identityService.IsSignedIn()) {
				obsaDexId = _identityService.GetObsaDexId();
			}
			_analyticsGate.UpdateObsaDexId(obsaDexId);
		}
	}
}
