/*
 * Forwards recorder analytics to RecorderAnalytics, converting the category and event enums to
 * int. It keeps a feature manager that Initialize sets and Dispose drops, though the tracking
 * calls here never read it.
 */
using System.Collections.Generic;
using CamtasiaGeneration.Analytics;
using FeatureSwitching;
using VelneRo;

namespace WPFRecorderInterop;

/// <summary>
/// Hands the recorder's analytics events on to the native analytics.
/// </summary>
public partial class RecorderAnalyticsGate
{
	protected virtual void Dispose(bool disposing)
	{
		_camtasiaFeatureManager = null;
	}

	public void Initialize(ICamtasiaFeatureManager camtasiaFeatureManager)
	{
		_camtasiaFeatureManager = camtasiaFeatureManager;
	}

	public void Track(AnalyticsCategoryTypes analyticsCategory, AnalyticsEventTypes analyticsEvent)
	{
		// The casts pass raw enum numbers, so both enums must match the native numbering.
		RecorderAnalytics.Track((int)analyticsCategory, (int)analyticsEvent);
	}

	public void TrackAmplitude(string eventName, Dictionary<string, object> eventProperties)
	{
		RecorderAnalytics.TrackAmplitude(eventName, eventProperties);
	}
}
