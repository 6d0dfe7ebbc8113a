using System;
using System.Threading.Tasks;
using Identity.Product.Services.Model;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using ObsaDex.CloudServices.OAuthAccessTokenProvider.OAuthConstants;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// The cloud services' token objects for the signed-in profile: its access token, and a
    /// provider that signs a service's requests with it. The account engine keeps the profile's
    /// token refreshed; the provider only hands it out.
    /// </summary>
    internal static class OAuthObjectFactory
    {
        public static ObsaDexAccessToken ObsaDexAccessToken(UserProfile profile)
        {
            return new ObsaDexAccessToken
            {
                AccessToken = ServerAccess.ObsaDexServer.Plain(profile.Token.AccessToken),
                ObsadexId = profile.Token.ObsaDexId,
            };
        }

        public static IOauth2AccessTokenProvider AccessTokenProvider(ObsaDexAccessToken token, OAuth2Credentials credentials)
        {
            return new ProfileTokenProvider(token, credentials?.ClientIdentifier);
        }

        /// <summary>
        /// Bearer headers with the given token; it is never renewed here.
        /// </summary>
        private sealed class ProfileTokenProvider : IOauth2AccessTokenProvider
        {
            private readonly ObsaDexAccessToken _token;

            public ProfileTokenProvider(ObsaDexAccessToken token, string clientId)
            {
                _token = token;
                ClientId = clientId;
            }

            public string ClientId { get; }

            public Task<AuthorizationHeaders> GetAuthorizationHeadersAsync()
            {
                return Task.FromResult(new AuthorizationHeaders { [HeaderNames.Authorization] = $"{HeaderNames.Bearer} {_token.AccessToken}" });
            }

            public string GetCacheKey(string suffix) => throw new NotSupportedException();
        }
    }
}
