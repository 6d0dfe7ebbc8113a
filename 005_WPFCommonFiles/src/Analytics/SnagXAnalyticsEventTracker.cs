/*
 * Records Snagit capture and editing actions as analytics events under the SnagX category. Every
 * method forwards exactly one Track call to the injected gate, and only the single-image method
 * picks between two event types based on its flag. No state is kept, so the methods are
 * independent of each other and of call order.
 */
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;
using System;

namespace WPFCommonFiles.Analytics {
	public class SnagXAnalyticsEventTracker : ISnagXAnalyticsEventTracker {
		private readonly IAnalyticsGate _analyticsGate;

		public SnagXAnalyticsEventTracker(IAnalyticsGate analyticsGate) {
			// Rejecting a null gate up front lets each tracking method call it without checks.
			_analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
		}

		public void SnagXReceivedFromSnagit() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagX_Received_From_Snagit);
		}

		/// <summary>
		/// This method is called when a step capture is received from snagit.
		/// </summary>
		public void TrackStepCaptureReceivedFromSnagit() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagX_Step_Capture_Received_from_Snagit);
		}

		public void EditInSnagitStarted() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.Edit_In_Snagit_Started);
		}

		public void EditInSnagitCompleted() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.Edit_In_Snagit_Completed);
		}

		public void EditInSnagitStartedFromTimeline() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.Edit_In_Snagit_Started_From_Timeline);
		}

		public void TrackAddedSnagXOrderedImage() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagX_Ordered_Images_Added);
		}

		public void TrackAddedSnagXSingleImage(bool overviewImage) {
			// For example, true records the overview-image event and false records the
			// individual-step-image event, so exactly one event is sent either way.
			if (overviewImage) {
				_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagX_Overview_Image_Added);
			} else {
				_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.SnagX_Individual_Step_Image_Added);
			}
		}

		public void TrackStepCaptureCursorScaleChanged() {
			_analyticsGate.Track(AnalyticsCategoryTypes.SnagX, AnalyticsEventTypes.Step_Capture_cursor_scale_changed);
		}
	}
}
