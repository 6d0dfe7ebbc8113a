/*
 * Drives the PKCE access-token provider against a loopback token endpoint that answers one request
 * for each queued reply. The tests check the authorization-code exchange and its form fields, the
 * reuse of a valid token, the refresh of a token close to expiry, and errors from the endpoint.
 * They also check how a token response is turned into an access token through its JWT claims, and
 * then into a client-safe copy.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using Microsoft.IdentityModel.JsonWebTokens;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using UnitTests.PresentationApi;
using Xunit;

namespace UnitTests.OAuthAccessTokenProvider
{
    public class SimplePkceAccessTokenProviderTests
    {
        /// <summary>
        /// One client is shared by all tests, and each provider gets it through CreateProvider.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();

        /// <summary>An unsigned JWT carrying the given claims, as the token server would send.</summary>
        internal static string Jwt(string claimsJson) => new JsonWebTokenHandler().CreateToken(claimsJson);

        /// <summary>
        /// Builds the endpoint's JSON reply. A null refresh token leaves the refresh_token member
        /// out, as a refresh answer that issues no new one would.
        /// </summary>
        internal static string TokenJson(string accessToken, int expiresIn, string refreshToken) =>
            $"{{\"access_token\":\"{accessToken}\",\"token_type\":\"Bearer\",\"expires_in\":{expiresIn},\"scope\":\"tsc.default offline_access\""
            + (refreshToken == null ? "}" : $",\"refresh_token\":\"{refreshToken}\"}}");

        /// <summary>A PKCE provider whose token endpoint is the loopback server.</summary>
        internal static SimplePkceAccessTokenProvider CreateProvider(LoopbackServer server) =>
            new SimplePkceAccessTokenProvider("code-1",
                new OAuthClientConfig { TokenEndpoint = new Uri(server.BaseUrl + "/oauth/token"), ClientId = "client-1", ClientSecret = "secret", Scopes = new[] { "tsc.default", "offline_access" } },
                new Uri("http://127.0.0.1/callback"), _httpClient, "verifier-1");

        [Fact]
        public async Task TheCodeIsExchangedWithItsVerifierAndTheTokenIsReusedWhileValid()
        {
            using var server = new LoopbackServer();
            var provider = CreateProvider(server);
            string token = Jwt("{\"sub\":\"1\"}");
            // The reply is queued before the call so the listener is already waiting. Only one
            // reply is queued, so the second call must be served from the cached token.
            var answered = server.AnswerAsync(200, TokenJson(token, 3600, "refresh-1"));

            var first = await provider.GetAuthorizationHeadersAsync();
            // Awaiting the answer makes sure the server has recorded the request before it is
            // inspected.
            await answered;
            var second = await provider.GetAuthorizationHeadersAsync();

            Assert.Equal("Bearer " + token, first["Authorization"]);
            Assert.Equal(first["Authorization"], second["Authorization"]);
            Assert.Equal("POST", server.Method);
            Assert.Equal("/oauth/token", server.PathAndQuery);
            var form = HttpUtility.ParseQueryString(server.BodyText);
            Assert.Equal("authorization_code", form["grant_type"]);
            Assert.Equal("code-1", form["code"]);
            Assert.Equal("verifier-1", form["code_verifier"]);
            Assert.Equal("http://127.0.0.1/callback", form["redirect_uri"]);
            Assert.Equal("tsc.default offline_access", form["scope"]);
            // The client secret from the config is not sent with the code exchange.
            Assert.Null(form["client_secret"]);
        }

        [Fact]
        public async Task AnExpiringTokenIsRefreshedAndARefreshWithoutANewRefreshTokenKeepsTheOldOne()
        {
            using var server = new LoopbackServer();
            var provider = CreateProvider(server);
            string second = Jwt("{\"sub\":\"2\"}"), third = Jwt("{\"sub\":\"3\"}");
            // A 30-second lifetime is short enough that the next call refreshes the token instead
            // of reusing it.
            var answered = server.AnswerAsync(200, TokenJson(Jwt("{\"sub\":\"1\"}"), 30, "refresh-1"));
            await provider.GetAuthorizationHeadersAsync();
            await answered;

            answered = server.AnswerAsync(200, TokenJson(second, 30, null));
            var refreshed = await provider.GetAuthorizationHeadersAsync();
            await answered;
            // The form is read now, because the next answer overwrites the recorded body.
            var form = HttpUtility.ParseQueryString(server.BodyText);
            answered = server.AnswerAsync(200, TokenJson(third, 3600, null));
            var refreshedAgain = await provider.GetAuthorizationHeadersAsync();
            await answered;

            Assert.Equal("Bearer " + second, refreshed["Authorization"]);
            Assert.Equal("refresh_token", form["grant_type"]);
            Assert.Equal("refresh-1", form["refresh_token"]);
            Assert.Null(form["code"]);
            Assert.Equal("Bearer " + third, refreshedAgain["Authorization"]);
            // The second refresh still sends refresh-1, because the reply before it carried no
            // refresh token to replace it.
            Assert.Equal("refresh-1", HttpUtility.ParseQueryString(server.BodyText)["refresh_token"]);
        }

        [Fact]
        public async Task ARefusedGrantAndAServerErrorAreReportedAndTheCodeIsKeptForARetry()
        {
            using var server = new LoopbackServer();
            var provider = CreateProvider(server);

            // An invalid_grant reply with status 400 surfaces as InvalidGrantException, and a 503
            // surfaces as UnexpectedServerResponseException carrying its status code.
            var answered = server.AnswerAsync(400, "{\"error\":\"invalid_grant\",\"error_description\":\"expired\"}");
            await Assert.ThrowsAsync<InvalidGrantException>(() => provider.GetAuthorizationHeadersAsync());
            await answered;
            answered = server.AnswerAsync(503, "down");
            var error = await Assert.ThrowsAsync<UnexpectedServerResponseException>(() => provider.GetAuthorizationHeadersAsync());
            await answered;

            Assert.Equal(HttpStatusCode.ServiceUnavailable, error.StatusCode);
            // The request made after both failures still carries the authorization code, so a
            // refused or failed exchange does not use it up.
            Assert.Equal("code-1", HttpUtility.ParseQueryString(server.BodyText)["code"]);
        }

        [Fact]
        public void ATokenResponseIsReadFromTheTokensClaimsAndMadeClientSafeOnlyForClientSafeScopes()
        {
            string jwt = Jwt("{\"obsadex_id\":\"u-1\",\"email\":\"a@example.com\",\"name\":\"Ann\",\"is_activated\":\"true\",\"client_id\":\"c-1\"}");

            // The identity fields come from the JWT's claims, not from the response's other
            // members.
            var token = ObsaDexAccessTokenHelper.ConvertFromStsTokenResponseBody(
                new TokenResponse { AccessToken = jwt, RefreshToken = "r-1", ExpiresIn = 60, Scope = "tsc.default offline_access" });
            // The copy is taken while the scope is still client-safe, and its scope list turns
            // from space-separated into comma-separated.
            var publicToken = token.ToPublicClientSafeAccessToken();
            // Adding a scope outside the client-safe set makes a later conversion throw
            // InvalidScopeException.
            token.Scope = "tsc.default,service.admin";

            Assert.Equal(("u-1", "a@example.com", "Ann", "true", "c-1"), (token.ObsadexId, token.EmailAddress, token.DisplayName, token.IsActivated, token.ClientId));
            Assert.Equal("tsc.default,offline_access", publicToken.Scope);
            Assert.IsNotType<ObsaDexAccessToken>(publicToken);
            Assert.False(publicToken.IsExpired());
            Assert.Throws<InvalidScopeException>(() => token.ToPublicClientSafeAccessToken());
        }
    }
}
