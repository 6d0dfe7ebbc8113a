/*
 * Quiz question formats; MultipleChoice is zero, the default value.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum QuestionType
    {
        MultipleChoice,
        FillInTheBlank,
        ShortAnswer,
        TrueFalse
    }
}
