/*
 * Shows a survey dialog for a SurveyViewModel and returns a bool.
 */
namespace WPFCommonFiles.Survey;

public interface ISurveyDialogDisplayer
{
    bool ShowSurveyDialog(SurveyViewModel surveyViewModel);
}
