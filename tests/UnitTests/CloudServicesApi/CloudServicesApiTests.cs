/*
 * Runs the group, activation-key and instance-information API clients against a LoopbackServer,
 * then checks the request each one sent and what it made of the answer. Signed calls go through a
 * provider from SimplePkceAccessTokenProviderTests.CreateProvider, which first fetches a token
 * from the same server. So a test with a fresh provider queues two answers: the token JSON, then
 * the API response. The server's Method, PathAndQuery, BodyText and Headers are read after each
 * call, so a test that makes two calls copies the first request into a tuple before it makes the
 * second.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.Apis;
using ObsaDex.CloudServices.Api.Apis.Activation;
using ObsaDex.CloudServices.Api.Apis.Presentation;
using UnitTests.OAuthAccessTokenProvider;
using UnitTests.PresentationApi;
using Xunit;

namespace UnitTests.CloudServicesApi
{
    /// <summary>
    /// The APIs sign their calls with a PKCE token provider; one loopback server plays both the
    /// token server and the service.
    /// </summary>
    public class CloudServicesApiTests
    {
        /// <summary>
        /// One client serves every test. Each API gets the server's base URL through ApiConfig, not
        /// from the client.
        /// </summary>
        private static readonly HttpClient _httpClient = new HttpClient();
        /// <summary>
        /// The Authorization checks compare against "Bearer " plus this same string. They pass only
        /// if the API sends, unchanged, the token it received in the token response.
        /// </summary>
        private static readonly string _accessToken = SimplePkceAccessTokenProviderTests.Jwt("{\"sub\":\"1\"}");

        /// <summary>Answers the provider's token request, then the API request.</summary>
        private static async Task AnswerSignedInAsync(LoopbackServer server, int status, string body)
        {
            // The first answer goes to the provider's token request, which comes before the API
            // call. The second answer goes to the API call itself. The answers must be queued in
            // this order.
            await server.AnswerAsync(200, SimplePkceAccessTokenProviderTests.TokenJson(_accessToken, 3600, "refresh-1"));
            await server.AnswerAsync(status, body);
        }

        /// <summary>
        /// Each call builds a new provider, so a new GroupApi starts with no token and its first
        /// request follows a token request. The media test reuses one api to see the second call go
        /// out without one.
        /// </summary>
        private static GroupApi CreateGroupApi(LoopbackServer server) =>
            new GroupApi(SimplePkceAccessTokenProviderTests.CreateProvider(server), new ApiConfig(server.BaseUrl), _httpClient);

        [Fact]
        public async Task GroupMembersAreReadWithTheBearerToken()
        {
            using var server = new LoopbackServer();
            // The answering task starts before the call and is awaited after it. This way the
            // server is answering while the client waits, and any failure on the server side still
            // fails the test.
            var answered = AnswerSignedInAsync(server, 200, "[{\"email\":\"a@example.com\",\"roleOnAsset\":\"viewer\"}]");

            var members = await CreateGroupApi(server).GetGroupMembersAsync("g1");
            await answered;

            Assert.Equal("GET", server.Method);
            Assert.Equal("/api/v1/group/g1/members", server.PathAndQuery);
            Assert.Equal("Bearer " + _accessToken, server.Headers["Authorization"]);
            // The JSON fields email and roleOnAsset must land in Email and RoleOnAsset of the
            // first member.
            Assert.Equal(("a@example.com", "viewer"), (members[0].Email, members[0].RoleOnAsset));
        }

        [Fact]
        public async Task MediaIsAddedAndRemovedAtOnePathByVerb()
        {
            using var server = new LoopbackServer();
            var api = CreateGroupApi(server);

            var answered = AnswerSignedInAsync(server, 204, null);
            await api.AddMediaToGroupAsync("h1", "g1");
            await answered;
            // Taken now, because the second call replaces the method, path and body the server
            // reports.
            var added = (server.Method, server.PathAndQuery, server.BodyText);
            // Only one answer is queued, because the provider already holds the token from the
            // first call and sends no new token request.
            answered = server.AnswerAsync(204, null);
            await api.RemoveMediaFromGroupAsync("h1", "g1");
            await answered;

            // Adding and removing share one path and one JSON body with assetID; only the verb
            // tells them apart, and the DELETE also carries the body.
            Assert.Equal(("POST", "/api/v1/group/g1/videos", "{\"assetID\":\"h1\"}"), added);
            Assert.Equal(("DELETE", "/api/v1/group/g1/videos", "{\"assetID\":\"h1\"}"), (server.Method, server.PathAndQuery, server.BodyText));
        }

        [Fact]
        public async Task AMemberIsAddedWithEmailAndRole()
        {
            using var server = new LoopbackServer();
            var answered = AnswerSignedInAsync(server, 201, null);

            await CreateGroupApi(server).AddMemberToGroupAsync("b@example.com", "editor", "g1");
            await answered;

            Assert.Equal(("POST", "/api/v1/group/g1/members"), (server.Method, server.PathAndQuery));
            Assert.Equal("{\"email\":\"b@example.com\",\"roleOnAsset\":\"editor\"}", server.BodyText);
            // StartsWith lets parameters such as a charset follow the media type.
            Assert.StartsWith("application/json", server.Headers["Content-Type"]);
        }

        /// <summary>
        /// Each status must become its own exception type: 409, 403 and 404 map to the group
        /// errors, 422 to ArgumentException, and 500 to PresentApiException.
        /// </summary>
        [Theory]
        [InlineData(409, typeof(UserAlreadyInGroupException))]
        [InlineData(403, typeof(UnauthorizedUserException))]
        [InlineData(404, typeof(EntityNotFoundException))]
        [InlineData(422, typeof(ArgumentException))]
        [InlineData(500, typeof(PresentApiException))]
        public async Task GroupFailuresAreTranslatedByStatus(int status, Type expected)
        {
            using var server = new LoopbackServer();
            var answered = AnswerSignedInAsync(server, status, "{\"message\":\"no\"}");

            // The exception is recorded rather than asserted here, because its expected type
            // changes per case. If nothing is thrown, error stays null and Assert.IsType fails.
            var error = await Record.ExceptionAsync(() => CreateGroupApi(server).AddMemberToGroupAsync("b@example.com", "editor", "g1"));
            await answered;

            Assert.IsType(expected, error);
            // The translated exception must wrap the HttpOperationException, whose Response keeps
            // the original status. Its message must contain the response body.
            Assert.Equal((HttpStatusCode)status, Assert.IsType<HttpOperationException>(error.InnerException).Response.StatusCode);
            Assert.Contains("{\"message\":\"no\"}", error.Message);
        }

        [Fact]
        public async Task InstanceInformationIsReadWithoutATokenAndAFailureBecomesAPresentApiException()
        {
            using var server = new LoopbackServer();
            // Built without a provider, so no token request comes first and only one answer is
            // queued for each call.
            var api = new InstanceInformationApi(new ApiConfig(server.BaseUrl), _httpClient);

            var answered = server.AnswerAsync(200, "{}");
            var information = await api.GetInstanceInformationAsync();
            await answered;
            Assert.NotNull(information);
            Assert.Equal("/api/v1/instanceinformation", server.PathAndQuery);
            // The test expects no Authorization header at all on this unsigned call.
            Assert.Null(server.Headers["Authorization"]);

            // The body is plain text, not JSON, and it must still appear in the message of the
            // PresentApiException.
            answered = server.AnswerAsync(502, "bad gateway", "text/plain");
            var error = await Assert.ThrowsAsync<PresentApiException>(() => api.GetInstanceInformationAsync());
            await answered;
            Assert.Contains("bad gateway", error.Message);
        }

        [Fact]
        public async Task ActivationKeysAreListedWithTheirDetails()
        {
            using var server = new LoopbackServer();
            var api = new ActivationKeyApi(SimplePkceAccessTokenProviderTests.CreateProvider(server), new ApiConfig(server.BaseUrl), _httpClient);
            // Nested keyItem fields map onto KeyItem. The licenseType string MultiUser must parse
            // to the LicenseType enum, and generationDate to a DateTime at midnight.
            var answered = AnswerSignedInAsync(server, 200,
                "[{\"key\":\"K-1\",\"keyItem\":{\"product\":\"p\",\"version\":\"2\",\"licenseType\":\"MultiUser\",\"generationDate\":\"2024-05-01T00:00:00\",\"isCounterfeitKey\":true}}]");

            var keys = await api.GetKeysAsync("u-1");
            await answered;

            // Listing uses the keys path with a trailing slash.
            Assert.Equal(("GET", "/api/v1/users/u-1/keys/"), (server.Method, server.PathAndQuery));
            Assert.Equal("Bearer " + _accessToken, server.Headers["Authorization"]);
            var item = keys[0].KeyItem;
            Assert.Equal(("K-1", "p", "2", LicenseType.MultiUser, new DateTime(2024, 5, 1), true),
                (keys[0].Key, item.Product, item.Version, item.LicenseType, item.GenerationDate, item.IsCounterfeitKey));
        }

        [Fact]
        public async Task AnActivationKeyIsAddedAndDeleted()
        {
            using var server = new LoopbackServer();
            var api = new ActivationKeyApi(SimplePkceAccessTokenProviderTests.CreateProvider(server), new ApiConfig(server.BaseUrl), _httpClient);

            var answered = AnswerSignedInAsync(server, 201, null);
            await api.AddKeyAsync("u-1", "K-1");
            await answered;
            var added = (server.Method, server.PathAndQuery, server.BodyText);
            answered = server.AnswerAsync(204, null);
            await api.DeleteKeyAsync("u-1", "K-1");
            await answered;

            // Adding posts to the same trailing-slash path with the key in the body. Deleting
            // instead puts the key at the end of the path, as the next assertion shows.
            Assert.Equal(("POST", "/api/v1/users/u-1/keys/", "{\"key\":\"K-1\"}"), added);
            Assert.Equal(("DELETE", "/api/v1/users/u-1/keys/K-1"), (server.Method, server.PathAndQuery));
        }
    }
}
