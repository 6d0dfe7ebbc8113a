/*
 * Holds the fields of an OAuth2 token endpoint request and turns them into form key-value pairs;
 * only fields with content are emitted, so one type serves each grant by setting just the fields
 * that grant needs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using ObsaDex.CloudServices.OAuthAccessTokenProvider.OAuthConstants;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

public class TokenRequest
{
    public string RefreshToken { get; set; }
    public string Code { get; set; }
    public string ClientId { get; set; }
    public string ClientSecret { get; set; }
    public string GrantType { get; set; }
    public IEnumerable<string> Scopes { get; set; }
    /// <summary>
    /// Sent as obsadex_id, the same name the helper reads back from the token's claims.
    /// </summary>
    public string ObsaDexId { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public string SigninToken { get; set; }
    public string RedirectUrl { get; set; }
    public string CodeVerifier { get; set; }
    public string Audience { get; set; }

    /// <summary>
    /// Lazily yields pairs in a fixed order and re-reads the properties on each enumeration, so
    /// enumerating again after a property changes gives different output.
    /// </summary>
    public IEnumerable<KeyValuePair<string, string>> ToFormData()
    {
        // Null, empty and whitespace-only strings are skipped, so setting a field to "" omits it
        // just as null does.
        if (!string.IsNullOrWhiteSpace(RefreshToken))
        {
            yield return new KeyValuePair<string, string>("refresh_token", RefreshToken);
        }
        if (!string.IsNullOrWhiteSpace(Code))
        {
            yield return new KeyValuePair<string, string>("code", Code);
        }
        if (!string.IsNullOrWhiteSpace(ClientId))
        {
            yield return new KeyValuePair<string, string>("client_id", ClientId);
        }
        if (!string.IsNullOrWhiteSpace(ClientSecret))
        {
            yield return new KeyValuePair<string, string>("client_secret", ClientSecret);
        }
        if (!string.IsNullOrWhiteSpace(GrantType))
        {
            yield return new KeyValuePair<string, string>("grant_type", GrantType);
        }
        // Scopes are sent as one space-separated scope value, so ["read", "write"] becomes
        // scope=read write, and an empty list is omitted; Any and Join each enumerate Scopes.
        if (Scopes is not null && Scopes.Any())
        {
            yield return new KeyValuePair<string, string>("scope", string.Join(" ", Scopes));
        }
        if (!string.IsNullOrWhiteSpace(ObsaDexId))
        {
            yield return new KeyValuePair<string, string>("obsadex_id", ObsaDexId);
        }
        if (!string.IsNullOrWhiteSpace(Username))
        {
            yield return new KeyValuePair<string, string>("username", Username);
        }
        if (!string.IsNullOrWhiteSpace(Password))
        {
            yield return new KeyValuePair<string, string>("password", Password);
        }
        if (!string.IsNullOrWhiteSpace(SigninToken))
        {
            yield return new KeyValuePair<string, string>("signin_token", SigninToken);
        }
        if (!string.IsNullOrWhiteSpace(RedirectUrl))
        {
            yield return new KeyValuePair<string, string>("redirect_uri", RedirectUrl);
        }
        // The PKCE provider sets this in place of ClientSecret when it has a code verifier.
        if (!string.IsNullOrWhiteSpace(CodeVerifier))
        {
            yield return new KeyValuePair<string, string>("code_verifier", CodeVerifier);
        }
        if (!string.IsNullOrWhiteSpace(Audience))
        {
            yield return new KeyValuePair<string, string>("audience", Audience);
        }
    }
}
