/*
 * Combines a survey decision from command-line args, a TakeSurvey call with a purchased flag, and
 * an analytics check with a publish call.
 */
using WPFCommonFiles.CommandLine;

namespace WPFCommonFiles.Survey;

public interface ISurveyService
{
    bool ShouldTakeSurvey(CommandLineArgs commandLineArgs);

    bool HaveCompletedSurvey();

    void TakeSurvey(bool purchased);

    bool ShouldPublishAnalytics();

    void PublishAnalytics();
}
