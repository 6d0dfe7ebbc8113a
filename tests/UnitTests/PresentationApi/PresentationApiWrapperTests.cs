/*
 * Exercises the presentation API wrapper end to end through its non-public constructor. It
 * supplies a signed-in context with an empty credential and an HttpClient whose handler redirects
 * every request to the loopback server. Each test queues one reply and calls a wrapper method. It
 * then checks the path and query the wrapper built, and how the JSON, the stream or the error text
 * came back.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ObsaDex.Api.PresentationApi;
using ObsaDex.ExtensibilityFramework.Plugins;
using Routines.Utils;
using TeamLibrary;
using Xunit;

namespace UnitTests.PresentationApi
{
    public class PresentationApiWrapperTests
    {
        /// <summary>
        /// Always reports being signed in, and sign-in and reauthorization do nothing, so a test
        /// never waits on a user.
        /// </summary>
        private sealed class SignedInContext : ISignInContext<OAuthAuthenticationInfo>
        {
            // An empty credential: reading it needs no user key store.
            public OAuthAuthenticationInfo GetAuthenticationInfo() => new OAuthAuthenticationInfo { AccessToken = new SecureCredential() };
            public bool IsSignedIn() => true;
            public void LaunchSignIn() { }
            public void ForceReauthorization() { }
        }

        /// <summary>Sends every request to the loopback server, whatever host the wrapper chose.</summary>
        private sealed class ToLoopbackHandler : DelegatingHandler
        {
            private readonly Uri _server;

            /// <summary>
            /// HttpClientHandler is the inner handler that actually sends the rewritten request.
            /// </summary>
            public ToLoopbackHandler(string server) : base(new HttpClientHandler())
            {
                _server = new Uri(server);
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Only the scheme, host and port are replaced. The wrapper's path and query are
                // kept so the server can record them.
                request.RequestUri = new Uri(_server, request.RequestUri.PathAndQuery);
                return base.SendAsync(request, cancellationToken);
            }
        }

        /// <summary>
        /// The constructor is looked up by its exact parameter types. If they change,
        /// GetConstructor returns null and Invoke fails with a NullReferenceException.
        /// </summary>
        private static IPresentationApiWrapper CreateWrapper(LoopbackServer server)
        {
            // The wrapper's own constructor takes the HTTP client that all its calls go through.
            var constructor = typeof(PresentationApiWrapper).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(ISignInContext<OAuthAuthenticationInfo>), typeof(HttpClient), typeof(Func<string>) }, null);
            var httpClient = new HttpClient(new ToLoopbackHandler(server.BaseUrl));
            return (IPresentationApiWrapper)constructor.Invoke(new object[] { new SignedInContext(), httpClient, (Func<string>)(() => null) });
        }

        [Fact]
        public async Task ListingTeamsReadsTheTeamsOfTheSignedInUser()
        {
            using var server = new LoopbackServer();
            // Two teams are sent in PascalCase JSON, and their order is expected to be kept.
            var answered = server.AnswerAsync(200, "[{\"TeamId\":\"t1\",\"Name\":\"Design\"},{\"TeamId\":\"t2\",\"Name\":\"Sales\"}]");

            var teams = await CreateWrapper(server).GetTeamsAsync();
            await answered;

            Assert.Equal("GET", server.Method);
            Assert.Equal("/api/v1/teams", server.PathAndQuery);
            // The credential is empty, so only the scheme is checked.
            Assert.StartsWith("Bearer", server.Headers["Authorization"]);
            Assert.Equal(new[] { "t1:Design", "t2:Sales" }, teams.Select(t => t.TeamId + ":" + t.Name));
        }

        [Fact]
        public async Task ListingATeamFolderReadsItsMediaWithKindAndVersion()
        {
            using var server = new LoopbackServer();
            // The second item has no SizeInBytes or ActiveVersion, so it must be read without
            // them.
            var answered = server.AnswerAsync(200,
                "[{\"Hash\":\"m1\",\"Title\":\"Intro\",\"ContentType\":\"Video\",\"SizeInBytes\":2048,\"ActiveVersion\":{\"VersionId\":\"v3\"}}," +
                "{\"Hash\":\"m2\",\"Title\":\"Logo\",\"ContentType\":\"Image\"}]");

            var media = (await CreateWrapper(server).GetMediaAllAsync("t 1", "f1")).ToList();
            await answered;

            // The team id 't 1' must be escaped into the path, and the folder hash passed as
            // folderHash.
            Assert.Equal("/api/v1/teams/t%201/media?folderHash=f1", server.PathAndQuery);
            Assert.Equal(new[] { "m1", "m2" }, media.Select(m => m.Hash));
            // ContentType is read from its string name into MediaContentType.
            Assert.Equal(MediaContentType.Video, media[0].ContentType);
            Assert.Equal(2048, media[0].SizeInBytes);
            Assert.Equal("v3", media[0].ActiveVersion.VersionId);
            Assert.Equal(MediaContentType.Image, media[1].ContentType);
        }

        [Fact]
        public async Task TheFolderTreeOfATeamIsReadToItsLeaves()
        {
            using var server = new LoopbackServer();
            var answered = server.AnswerAsync(200,
                "{\"Name\":\"root\",\"SubFolders\":[{\"Name\":\"Clips\",\"Hash\":\"f1\",\"SubFolders\":[{\"Name\":\"Old\",\"Hash\":\"f2\"}]}]}");

            FolderTreeNode root = await CreateWrapper(server).GetFolderTreeAsync("t1");
            await answered;

            Assert.Equal("/api/v1/folders/tree?teamId=t1", server.PathAndQuery);
            FolderTreeNode clips = Assert.Single(root.SubFolders);
            FolderTreeNode old = Assert.Single(clips.SubFolders);
            Assert.Equal("f2", old.Hash);
            // A folder whose JSON has no SubFolders member is expected to give an empty
            // collection, not null.
            Assert.Empty(old.SubFolders);
        }

        [Fact]
        public async Task DownloadingMediaStreamsTheFileOfTheVersion()
        {
            using var server = new LoopbackServer();
            var answered = server.AnswerAsync(200, "VIDEO-BYTES", "application/octet-stream");

            using FileResponse file = await CreateWrapper(server).DownloadMediaAsync("m1", "v3");
            // The body is read from the stream that FileResponse holds, and the using statement
            // disposes it at the end of the test.
            string content = await new StreamReader(file.Stream).ReadToEndAsync();
            await answered;

            // The version id goes in the versionId query, under the v2 path.
            Assert.Equal("/api/v2/media/m1/download?versionId=v3", server.PathAndQuery);
            Assert.Equal("VIDEO-BYTES", content);
        }

        [Fact]
        public async Task AServerErrorIsThrownWithItsText()
        {
            using var server = new LoopbackServer();
            var answered = server.AnswerAsync(500, "overloaded", "text/plain");

            var error = await Assert.ThrowsAsync<PresentationApiClientException>(() => CreateWrapper(server).DownloadMediaAsync("m1", null));
            await answered;

            // A 500 with a text/plain body is thrown with its status and the body text in
            // Response.
            Assert.Equal(500, error.StatusCode);
            Assert.Equal("overloaded", error.Response);
        }
    }
}
