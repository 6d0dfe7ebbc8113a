/*
 * JSON body of a token endpoint response, mapped to snake_case names; ExpiresIn is a lifetime in
 * seconds, and a missing value deserializes as 0.
 */
using System.IO.Compression;
using System.Text.Json.Serialization;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

public class TokenResponse
{
    [JsonPropertyName("access_token")]
    public string AccessToken { get; set; }

    [JsonPropertyName("refresh_token")]
    public string RefreshToken { get; set; }

    [JsonPropertyName("scope")]
    public string Scope { get; set; }

    [JsonPropertyName("expires_in")]
    public int ExpiresIn { get; set; }

    [JsonPropertyName("token_type")]
    public string TokenType { get; set; }
}
