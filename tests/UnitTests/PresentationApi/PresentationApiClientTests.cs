/*
 * Calls the generated presentation API client against the loopback server and checks what goes on
 * the wire: path escaping, query strings, the bearer and acting-user headers, and JSON and
 * multipart bodies. It also checks how error statuses, null bodies and non-JSON bodies become a
 * PresentationApiClientException.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ObsaDex.Api.PresentationApi;
using Xunit;

namespace UnitTests.PresentationApi
{
    public class PresentationApiClientTests
    {
        private static readonly HttpClient _httpClient = new HttpClient();

        private static PresentationApiClient CreateClient(LoopbackServer server, string token = null)
        {
            // Without a token the configuration gets no token source, and requests are expected to
            // carry no Authorization header.
            var configuration = new PresentationApiConfiguration(token == null ? null : () => Task.FromResult(token));
            return new PresentationApiClient(configuration, _httpClient) { BaseUrl = server.BaseUrl };
        }

        [Fact]
        public async Task CreatingASourceSendsTheBodyAsJsonPatchWithTokenAndActingUser()
        {
            using var server = new LoopbackServer();
            var answered = server.AnswerAsync(201, "{}");

            // The project id 'p/1' must arrive escaped as a single path segment, and the null
            // connection id must leave the SIGNALR-CONNECTION-ID header out.
            SourceResponse source = await CreateClient(server, "tok").CreateSourceAsync("p/1", "user-7", null, new CreateSourceRequest());
            await answered;

            Assert.NotNull(source);
            Assert.Equal("POST", server.Method);
            Assert.Equal("/api/v2/library/projects/p%2F1/sources", server.PathAndQuery);
            Assert.Equal("Bearer tok", server.Headers["Authorization"]);
            Assert.Equal("user-7", server.Headers["On-Behalf-Of"]);
            Assert.Null(server.Headers["SIGNALR-CONNECTION-ID"]);
            Assert.StartsWith("application/json-patch+json", server.Headers["Content-Type"]);
            Assert.Equal("{}", server.BodyText);
        }

        [Fact]
        public async Task ConvertingASourceImportPutsTheLumaIdInTheQuery()
        {
            using var server = new LoopbackServer();
            var answered = server.AnswerAsync(201, "{}");
            var importId = Guid.Parse("0f8fad5b-d9cb-469f-a165-70867728950e");
            var lumaId = Guid.Parse("7c9e6679-7425-40de-944b-e07fc1f90ae7");

            await CreateClient(server).ConvertSourceImportToSourceAsync("p1", importId, "", lumaId);
            await answered;

            // The Guids are written in their default hyphenated form, both in the path and in the
            // lumaId query value.
            Assert.Equal("/api/v2/library/projects/p1/from-source-import/" + importId + "/source?lumaId=" + lumaId, server.PathAndQuery);
            Assert.Null(server.Headers["Authorization"]);
        }

        [Fact]
        public async Task UploadingALogoSendsTheChunkFieldsAndTheFileAsMultipart()
        {
            using var server = new LoopbackServer();
            var answered = server.AnswerAsync(201, "\"logo-1\"");
            var file = new FileParameter(new MemoryStream(Encoding.UTF8.GetBytes("PNGDATA")), "logo.png", "image/png");

            string logoId = await CreateClient(server).UploadLogoAsync("", "desktop", "1048576", "7", "1", "7", file);
            await answered;

            Assert.Equal("logo-1", logoId);
            Assert.Equal("/api/v1/upload/customLogo", server.PathAndQuery);
            Assert.Equal("desktop", server.Headers["X-Requested-By"]);
            string contentType = server.Headers["Content-Type"];
            // The boundary is expected to be 36 lowercase hex digits and hyphens, the shape of a
            // Guid's default text.
            Assert.Matches("^multipart/form-data; boundary=[0-9a-f-]{36}$", contentType);
            string body = server.BodyText;
            // Part separators in the body are the boundary preceded by two dashes.
            Assert.Contains("--" + contentType.Substring(contentType.IndexOf('=') + 1), body);
            // Matches the _chunkSize part: its header line, any further header lines up to the
            // blank line, and then the value on its own line.
            Assert.Matches("name=_chunkSize\\r\\n(.*\\r\\n)*?\\r\\n1048576\\r\\n", body);
            Assert.Contains("filename=logo.png", body);
            // The file part carries the stream's content type and its raw bytes unchanged.
            Assert.Matches("Content-Type: image/png\\r\\n(.*\\r\\n)*?\\r\\nPNGDATA\\r\\n", body);
        }

        [Fact]
        public async Task ANotFoundAnswerIsThrownWithItsProblemDetails()
        {
            using var server = new LoopbackServer();
            var answered = server.AnswerAsync(404, "{\"title\":\"No such project\",\"status\":404}", "application/problem+json");

            // A 404 with a problem+json body is thrown as the typed exception, with the parsed
            // details in Result and the raw text in Response.
            var error = await Assert.ThrowsAsync<PresentationApiClientException<ProblemDetails>>(() => CreateClient(server).GetSourcesAsync("p1", ""));
            await answered;

            Assert.Equal(404, error.StatusCode);
            Assert.Equal("No such project", error.Result.Title);
            Assert.Contains("No such project", error.Response);
        }

        [Fact]
        public async Task ASuccessWithoutABodyAndABodyThatIsNoJsonAreErrors()
        {
            using var server = new LoopbackServer();
            var client = CreateClient(server);

            var answered = server.AnswerAsync(201, "null");
            // A literal JSON null on a success status is rejected rather than returned as a null
            // result.
            var nullBody = await Assert.ThrowsAsync<PresentationApiClientException>(() => client.CreateSourceAsync("p1", ""));
            await answered;
            answered = server.AnswerAsync(200, "<html>login</html>");
            // A body that does not parse as JSON is thrown with the status and the raw text kept.
            var notJson = await Assert.ThrowsAsync<PresentationApiClientException>(() => client.GetSourcesAsync("p1", ""));
            await answered;

            Assert.Equal("Response was null which was not expected.", nullBody.Message);
            Assert.Equal(200, notJson.StatusCode);
            Assert.Equal("<html>login</html>", notJson.Response);
        }
    }
}
