/*
 * Holds one answer choice's text and whether it is correct.
 */
namespace WPFCommonFiles.DataTypes
{
    public class QuestionAnswer
    {
        public string AnswerText { get; set; }
        public bool IsCorrect { get; set; }
    }
}
