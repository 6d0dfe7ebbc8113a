/*
 * Creates OAuth2 token providers: client-credential ones, optionally bound to an obsadex id, and a
 * resource-owner password one that takes an email, a password and scopes.
 */
using System;
using System.Net.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

public interface IAccessTokenProviderFactory
{
    IOauth2AccessTokenProvider CreateClientCredentialAccessTokenProvider();
    /// <summary>
    /// Overload whose token is tied to the given obsadex id.
    /// </summary>
    IOauth2AccessTokenProvider CreateClientCredentialAccessTokenProvider(string obsaDexId);
    /// <summary>
    /// Marked obsolete so that callers get a compiler warning.
    /// </summary>
    [Obsolete("This method should not be used in production code.")]
    IOauth2AccessTokenProvider CreateResourceOwnerPasswordCredentialAccessTokenProvider(string email, string password, string[] scopes);
}
