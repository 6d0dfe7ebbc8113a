/*
 * A named survey holding a get-only list of question-and-answer responses.
 */
using System.Collections.Generic;

namespace Identity.Product.Services.Model
{
    public sealed class Survey
    {
        public string Name { get; set; }

        public List<SurveyResponse> SurveyResponses { get; } = new List<SurveyResponse>(); 
    }
}
