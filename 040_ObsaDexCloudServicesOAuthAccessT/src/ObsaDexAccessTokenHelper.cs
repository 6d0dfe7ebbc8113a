/*
 * Builds an ObsaDexAccessToken from a token endpoint response by reading identity and client
 * fields from the JWT access token's claims and copying the response's token fields.
 */
using System;
using System.Linq;
using Microsoft.IdentityModel.JsonWebTokens;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

public static class ObsaDexAccessTokenHelper
{
    private const string _obsaDexIdClaimType = "obsadex_id";
    private const string _emailClaimType = "email";
    private const string _nameClaimType = "name";
    private const string _isActivatedClaimType = "is_activated";
    private const string _clientIdClaimType = "client_id";
    private const string _clientGroupIdClaimType = "client_group_id";

    public static ObsaDexAccessToken ConvertFromStsTokenResponseBody(TokenResponse tokenResponse)
    {
        var token = new JsonWebToken(tokenResponse.AccessToken);
        // Each claim is found by a case-insensitive substring test on the claim type, and the
        // first match wins, so a type such as given_name would also match name; a missing claim
        // leaves the field null.
        var obsaDexId = token.Claims.FirstOrDefault(c => c.Type.Contains(_obsaDexIdClaimType, StringComparison.OrdinalIgnoreCase))?.Value;
        var email = token.Claims.FirstOrDefault(c => c.Type.Contains(_emailClaimType, StringComparison.OrdinalIgnoreCase))?.Value;
        var displayName = token.Claims.FirstOrDefault(c => c.Type.Contains(_nameClaimType, StringComparison.OrdinalIgnoreCase))?.Value;
        var isActivated = token.Claims.FirstOrDefault(c => c.Type.Contains(_isActivatedClaimType, StringComparison.OrdinalIgnoreCase))?.Value;
        var clientId = token.Claims.FirstOrDefault(c => c.Type.Contains(_clientIdClaimType, StringComparison.OrdinalIgnoreCase))?.Value;
        var clientGroupId = token.Claims.FirstOrDefault(c => c.Type.Contains(_clientGroupIdClaimType, StringComparison.OrdinalIgnoreCase))?.Value;
        // CreationTime is the local time of parsing, not the time of issue, and expiry checks add
        // ExpiresIn to it. Scope turns spaces into commas, so "read write" becomes "read,write".
        return new ObsaDexAccessToken
        {
            CreationTime = DateTime.Now,
            AccessToken = tokenResponse.AccessToken,
            ExpiresIn = tokenResponse.ExpiresIn,
            IsActivated = isActivated,
            RefreshToken = tokenResponse.RefreshToken,
            TokenType = tokenResponse.TokenType,
            ObsadexId = obsaDexId,
            EmailAddress = email,
            DisplayName = displayName,
            ClientId = clientId,
            ClientGroupId = clientGroupId,
            Scope = tokenResponse.Scope?.Replace(' ', ',')
        };
    }
}
