using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.CloudServices.OAuthAccessTokenProvider.OAuthConstants;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

/// <summary>
/// Holds the token a subclass acquires and hands it out as a bearer header. The token is renewed
/// shortly before it expires: with its refresh token when it has one, otherwise by acquiring a new
/// one the subclass's way.
/// </summary>
public abstract class AbstractTokenProvider : IOauth2AccessTokenProvider
{
    /// <summary>
    /// A token this close to its expiry is renewed first, so it does not expire on the way to the
    /// service.
    /// </summary>
    private static readonly TimeSpan _renewBeforeExpiry = TimeSpan.FromMinutes(1);

    private readonly OAuthClientConfig _config;
    private readonly HttpClient _httpClient;
    private readonly SemaphoreSlim _tokenLock = new SemaphoreSlim(1, 1);
    private ObsaDexAccessToken _accessToken;

    protected AbstractTokenProvider(OAuthClientConfig config, HttpClient httpClient)
    {
        _config = config;
        _httpClient = httpClient;
    }

    public string ClientId => _config.ClientId;

    protected string ClientSecret => _config.ClientSecret;

    protected IEnumerable<string> Scopes => _config.Scopes;

    protected string Audience => _config.Audience;

    /// <summary>
    /// Acquires a token the first time it is called; only called again when the held token has
    /// expired and has no refresh token.
    /// </summary>
    protected abstract Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync();

    public abstract string GetCacheKey(string suffix);

    public async Task<AuthorizationHeaders> GetAuthorizationHeadersAsync()
    {
        var accessToken = await GetValidAccessTokenAsync().ConfigureAwait(false);
        return new AuthorizationHeaders
        {
            [HeaderNames.Authorization] = $"{HeaderNames.Bearer} {accessToken.AccessToken}"
        };
    }

    private async Task<ObsaDexAccessToken> GetValidAccessTokenAsync()
    {
        // One renewal at a time: a refresh token may be single-use, so two callers must not spend it.
        await _tokenLock.WaitAsync().ConfigureAwait(false);
        try
        {
            if (_accessToken == null)
            {
                _accessToken = await GetObsaDexAccessTokenAsync().ConfigureAwait(false);
            }
            else if (_accessToken.WillBeExpiredIn(_renewBeforeExpiry))
            {
                _accessToken = string.IsNullOrWhiteSpace(_accessToken.RefreshToken)
                    ? await GetObsaDexAccessTokenAsync().ConfigureAwait(false)
                    : await RefreshAccessTokenAsync(_accessToken.RefreshToken).ConfigureAwait(false);
            }
            return _accessToken;
        }
        finally
        {
            _tokenLock.Release();
        }
    }

    private async Task<ObsaDexAccessToken> RefreshAccessTokenAsync(string refreshToken)
    {
        var tokenRequest = new TokenRequest
        {
            ClientId = ClientId,
            ClientSecret = ClientSecret,
            GrantType = "refresh_token",
            RefreshToken = refreshToken,
            Audience = Audience
        };
        var accessToken = await SubmitTokenRequestInternalAsync(tokenRequest).ConfigureAwait(false);
        // A server that does not rotate refresh tokens sends none back; the old one stays valid.
        accessToken.RefreshToken ??= refreshToken;
        return accessToken;
    }

    /// <summary>
    /// Posts the request as a form to the token endpoint. A refused grant throws
    /// InvalidGrantException; any other failure throws UnexpectedServerResponseException with the
    /// server's status code.
    /// </summary>
    protected async Task<ObsaDexAccessToken> SubmitTokenRequestInternalAsync(TokenRequest tokenRequest)
    {
        using var content = new FormUrlEncodedContent(tokenRequest.ToFormData());
        using var response = await _httpClient.PostAsync(_config.TokenEndpoint, content).ConfigureAwait(false);
        var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        if (!response.IsSuccessStatusCode)
        {
            if (response.StatusCode is HttpStatusCode.BadRequest or HttpStatusCode.Unauthorized
                && ReadError(body) == "invalid_grant")
            {
                throw new InvalidGrantException($"The token server refused the grant: {body}");
            }
            throw new UnexpectedServerResponseException($"Token request failed. status code: {response.StatusCode} content: {body}")
            {
                StatusCode = response.StatusCode
            };
        }

        var tokenResponse = JsonSerializer.Deserialize<TokenResponse>(body);
        return ObsaDexAccessTokenHelper.ConvertFromStsTokenResponseBody(tokenResponse);
    }

    /// <summary>
    /// The OAuth error code of an error response, or null when the body carries none.
    /// </summary>
    private static string ReadError(string body)
    {
        try
        {
            using var document = JsonDocument.Parse(body);
            return document.RootElement.ValueKind == JsonValueKind.Object
                && document.RootElement.TryGetProperty("error", out var error)
                && error.ValueKind == JsonValueKind.String
                ? error.GetString()
                : null;
        }
        catch (JsonException)
        {
            return null;
        }
    }
}
