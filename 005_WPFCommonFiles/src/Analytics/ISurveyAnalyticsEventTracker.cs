/*
 * Declares one call that publishes a survey answer as a custom value under a custom event index.
 */
using InteropDependencies.Analytics;

namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records survey answers.
    /// </summary>
    public interface ISurveyAnalyticsEventTracker
    {
        void PublishSurveyAnswer(CustomEventIndex customPropertyIndex, string customValue);
    }
}
