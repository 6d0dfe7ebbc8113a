namespace InteropDependencies.PropertiesPanel
{
    /// <summary>
    /// The kinds of quiz question.
    /// </summary>
    public enum QuestionType
    {
        MultipleChoice,
        FillInTheBlanks,
        ShortAnswer,
        TrueFalse
    }
}
