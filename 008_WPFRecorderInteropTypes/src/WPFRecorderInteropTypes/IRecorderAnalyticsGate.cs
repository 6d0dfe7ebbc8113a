/*
 * Declares analytics recording: a setup call taking a feature manager, and two ways to log an
 * event, by enum category/event pair or by name with a property dictionary.
 */
using CamtasiaGeneration.Analytics;
using FeatureSwitching;
using System.Collections.Generic;

namespace WPFRecorderInteropTypes;

public interface IRecorderAnalyticsGate
{
    void Initialize(ICamtasiaFeatureManager camtasiaFeatureManager);
    void Track(AnalyticsCategoryTypes analyticsCategory, AnalyticsEventTypes analyticsEvent);
    void TrackAmplitude(string eventName, Dictionary<string, object> eventProperties);
}
