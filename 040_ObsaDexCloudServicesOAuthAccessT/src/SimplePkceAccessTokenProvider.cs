using Microsoft.Extensions.Logging;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

/// <summary>
/// Use this if you want to acquire an access token using PKCE.
/// It just holds onto the authCode.
/// </summary>
public class SimplePkceAccessTokenProvider : AbstractTokenProvider
{
    private string _authCode;
    private readonly string _codeVerifier;

    /// <summary>
    /// for token exchange only
    /// </summary>
    protected Uri RedirectUrl { get; }

    public SimplePkceAccessTokenProvider(string authCode, OAuthClientConfig config, Uri redirectUri, HttpClient httpClient, string codeVerifier) :
        base(config, httpClient)
    {
        _authCode = authCode;
        RedirectUrl = redirectUri;
        _codeVerifier = codeVerifier;
    }

    protected async Task<ObsaDexAccessToken> GetObsaDexAccessTokenWithAuthCodeAsync(string authCode)
    {
        var tokenRequest = new TokenRequest
        {
            ClientId = ClientId,
            GrantType = "authorization_code",
            Scopes = Scopes,
            RedirectUrl = RedirectUrl.AbsoluteUri,
            Code = authCode,
            Audience = Audience
        };
        // A verifier means the PKCE flow, so the client secret is left out; without one the secret
        // stands in to authenticate the client.
        if (_codeVerifier != null)
        {
            tokenRequest.CodeVerifier = _codeVerifier;
        }
        else
        {
            tokenRequest.ClientSecret = ClientSecret;
        }
        return await SubmitTokenRequestInternalAsync(tokenRequest).ConfigureAwait(false);
    }

    /// <summary>
    /// Only the first call can succeed: the stored code is cleared afterwards, so a later call
    /// sends a request with no code.
    /// </summary>
    protected override async Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync()
    {
        var accessToken = await GetObsaDexAccessTokenWithAuthCodeAsync(_authCode).ConfigureAwait(false);
        // Cleared only after the exchange returns; if it throws, the code is kept and the same
        // code can be tried again.
        _authCode = null; // make sure no one tries to use the auth code again
        return accessToken;
    }

    /// <summary>
    /// Tokens from a one-time code are not meant to be shared through a cache, so asking for a key
    /// always throws.
    /// </summary>
    public override string GetCacheKey(string suffix)
    {
        throw new NotImplementedException("SimplePkceAccessTokenProvider should not be cached.");
    }
}
