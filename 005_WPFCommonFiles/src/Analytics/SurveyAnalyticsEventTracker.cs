/*
 * Publishes a survey answer by passing the index and value straight to the analytics gate's
 * custom-property setter, without tracking any event.
 */
using InteropDependencies.Analytics;
using System;

namespace WPFCommonFiles.Analytics {
	public class SurveyAnalyticsEventTracker : ISurveyAnalyticsEventTracker {
		private readonly IAnalyticsGate _analyticsGate;

		public SurveyAnalyticsEventTracker(IAnalyticsGate analyticsGate) {
			_analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
		}

		public void PublishSurveyAnswer(CustomEventIndex customPropertyIndex, string customValue) {
			_analyticsGate.SetCustomProperty(customPropertyIndex, customValue);
		}
	}
}
