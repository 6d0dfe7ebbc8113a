/*
 * Provides a client id, authorization headers fetched asynchronously, and cache keys built from a
 * suffix.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

public interface IOauth2AccessTokenProvider
{
    string ClientId { get; }
    Task<AuthorizationHeaders> GetAuthorizationHeadersAsync();
    string GetCacheKey(string suffix);
}
