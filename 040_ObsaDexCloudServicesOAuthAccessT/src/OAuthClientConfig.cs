using System;
using System.Collections.Generic;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

/// <summary>
/// What a token provider sends to the token server and where it sends it.
/// </summary>
public class OAuthClientConfig
{
    /// <summary>
    /// Full address of the token endpoint that token requests are posted to.
    /// </summary>
    public Uri TokenEndpoint { get; set; }
    public string ClientId { get; set; }

    /// <summary>
    /// Left empty for public clients, which prove themselves with a PKCE code verifier instead.
    /// </summary>
    public string ClientSecret { get; set; }
    public IEnumerable<string> Scopes { get; set; }
    public string Audience { get; set; }
}
