/*
 * Contract for objects that asynchronously produce authorization headers, exposing a read-only
 * client identifier and a settable timeout.
 */
using System;
using System.Threading.Tasks;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.OAuth
{
    public interface IOauth2AccessTokenProvider
    {
        string ClientId { get; }

        TimeSpan Timeout { get; set; }

        Task<AuthorizationHeaders> GetAuthorizationHeadersAsync();
    }
}
