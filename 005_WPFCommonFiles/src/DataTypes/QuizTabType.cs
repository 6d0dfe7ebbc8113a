namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The quiz tab that the quiz mediator asks the properties panel to show.
    /// </summary>
    public enum QuizTabType
    {
        Options,
        Questions,
        Starting,
        QuizTitle,
        EditQuestions
    }
}
