/*
 * Token data that can be passed to public clients, with expiry checks based on CreationTime plus
 * ExpiresIn seconds, measured against the local clock.
 */
using System;
using System.Text.Json.Serialization;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

public class ObsaDexPublicClientSafeAccessToken
{
    public DateTime CreationTime { get; set; }
    public string Scope { get; set; }
    public string AccessToken { get; set; }
    public string TokenType { get; set; }
    public int ExpiresIn { get; set; }
    public string ObsadexId { get; set; }
    public string EmailAddress { get; set; }
    public string DisplayName { get; set; }
    public string IsActivated { get; set; }
    public string ClientId { get; set; }
    public string ClientGroupId { get; set; }

    public bool IsExpired()
    {
        return WillBeExpiredIn(TimeSpan.Zero);
    }

    public bool WillBeExpiredIn(TimeSpan timeSpanInFutureToCheck)
    {
        // For example, a token created at 10:00:00 with ExpiresIn 3600 has 30 s left at 10:59:30,
        // so WillBeExpiredIn(1 min) is true; IsExpired is true once no time remains.
        return timeSpanInFutureToCheck >= AbsoluteExpirationRelativeToNow;
    }

    [JsonIgnore]
    public TimeSpan AbsoluteExpirationRelativeToNow => (CreationTime.AddSeconds(ExpiresIn) - DateTime.Now);
}
