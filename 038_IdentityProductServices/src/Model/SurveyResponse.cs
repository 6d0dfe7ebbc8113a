/*
 * One survey answer, paired with the question text it answers.
 */
namespace Identity.Product.Services.Model
{
    public class SurveyResponse
    {
        public string AnswerText { get; set; }
        public string QuestionText { get; set; }
    }
}
