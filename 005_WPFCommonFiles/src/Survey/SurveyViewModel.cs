namespace WPFCommonFiles.Survey;

/// <summary>
/// The survey shown by the survey dialog.
/// </summary>
public class SurveyViewModel
{
}
