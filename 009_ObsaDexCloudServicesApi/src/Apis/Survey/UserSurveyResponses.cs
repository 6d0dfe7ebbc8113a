/*
 * Groups response records under one survey id; the list itself may be null.
 */
using System.Collections.Generic;

namespace ObsaDex.CloudServices.Api.Apis.Survey;

public class UserSurveyResponses
{
    public string? SurveyId { get; set; }
    public List<UserSurveyResponse>? SurveyResponses { get; set; }
}
