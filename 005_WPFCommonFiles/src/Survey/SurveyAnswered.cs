/*
 * CompletedSurvey is the zero value, so a default SurveyAnswered reads as completed.
 */
namespace WPFCommonFiles.Survey;

public enum SurveyAnswered
{
    CompletedSurvey,
    NotCompletedSurvey
}
