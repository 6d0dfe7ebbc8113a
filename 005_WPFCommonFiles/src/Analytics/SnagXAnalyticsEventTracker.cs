using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;
using System;

namespace WPFCommonFiles.Analytics {
	/// <summary>
	/// Reports SnagX step-capture and edit activity. Every event goes under the SnagX category
	/// through the shared gate.
	/// </summary>
	public class SnagXAnalyticsEventTracker : ISnagXAnalyticsEventTracker {
		private readonly IAnalyticsGate _analyticsGate;

		public SnagXAnalyticsEventTracker(IAnalyticsGate analyticsGate) {
			// A missing gate fails here at construction rather than on the first tracked event.
			_analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
		}

		public void SnagXReceivedFromSnagit() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagXReceivedFromSnagit);
		}

		/// <summary>
		/// This method is called when a step capture is received from snagit.
		/// </summary>
		public void TrackStepCaptureReceivedFromSnagit() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagXStepCaptureReceivedFromSnagit);
		}

		public void EditInSnagitStarted() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagXEditInSnagitStarted);
		}

		public void EditInSnagitCompleted() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagXEditInSnagitCompleted);
		}

		public void EditInSnagitStartedFromTimeline() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagXEditInSnagitStartedFromTimeline);
		}

		public void TrackAddedSnagXOrderedImage() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagXStepCaptureAsOrderedImage);
		}

		public void TrackAddedSnagXSingleImage(bool overviewImage) {
			// Overview and single images are separate events, so each added image counts toward
			// exactly one of the two.
			if (overviewImage) {
				_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagXStepCaptureAsOverviewImage);
			} else {
				_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagXStepCaptureAsSingleImage);
			}
		}

		public void TrackStepCaptureCursorScaleChanged() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagXStepCaptureCursorScaleChanged);
		}
	}
}
