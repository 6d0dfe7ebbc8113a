/*
 * Mutable record pairing one question and answer with details of the responding user; every string
 * property is nullable.
 */
using System;

namespace ObsaDex.CloudServices.Api.Apis.Survey;

public class UserSurveyResponse
{
    public string? AnswerText { get; set; }
    public string? QuestionText { get; set; }
    public string? ClientId { get; set; }
    public string? ObsaDexId { get; set; }
    public string? Email { get; set; }
    public string? Language { get; set; }
    public string? Platform { get; set; }
    public string? Product { get; set; }
    /// <summary>
    /// Non-nullable, so an unset value reads as default(DateTime), not null.
    /// </summary>
    public DateTime DownloadDate { get; set; }
    public string? DownloadSource { get; set; }
    public bool IsUserOptedInForEmailMarketing { get; set; }
}
