/*
 * Calls AssetServiceFacade.GetDownloadUrlAsync against a LoopbackServer, which answers with canned
 * JSON and records the method, path and headers of the request it receives. Only the HTTP exchange
 * is real: the environment manager and asset-service gate are CallRecorder proxies with no answers
 * configured, and SimulateOffline switches the facade between sending the request and failing
 * outright.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using InteropDependencies.AssetService;
using SecureCredential = Routines.Utils.SecureCredential;
using SharedManagedTypes.Logging;
using UnitTests.PresentationApi;
using UnitTests.Recorder;
using WPFCommonFiles.AssetService;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EnvironmentTargeting;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    /// <summary>
    /// The asset service's side of a download: the address an item is fetched from is asked of the
    /// service (AssetServiceDownloaderTests takes the item from there into its folder).
    /// </summary>
    public class AssetServiceTests
    {
        private static AssetServiceFacade Facade() =>
            new AssetServiceFacade(CallRecorder.Create<IServerEnvironmentManager>().Proxy, new ErrorLogger(),
                CallRecorder.Create<IAssetServiceGate>().Proxy, new SimulateOffline());

        [Fact]
        public async Task ServiceAnswersTheAddressTheItemIsDownloadedFrom()
        {
            using var server = new LoopbackServer();
            using var facade = Facade();
            // The reply's DownloadUrl points back at the same server, at /media/clip.mp4, and that
            // address is what the facade returns.
            Task answer = server.AnswerAsync(200, "{\"DownloadUrl\":\"" + server.BaseUrl + "/media/clip.mp4\"}");

            Uri url = await facade.GetDownloadUrlAsync(new Uri(server.BaseUrl + "/api/v1/assets/7/download"), new SecureCredential(), "Camtasia Editor 2027");
            await answer;

            Assert.Equal(new Uri(server.BaseUrl + "/media/clip.mp4"), url);
            // The request goes to the exact path passed in, with no query added.
            Assert.Equal("GET", server.Method);
            Assert.Equal("/api/v1/assets/7/download", server.PathAndQuery);
            // Only the Bearer scheme is checked, not any token value.
            Assert.StartsWith("Bearer", server.Headers["Authorization"]);
            Assert.Contains("Camtasia", server.Headers["User-Agent"]);
        }

        [Fact]
        public async Task SimulatedOfflineFailsAsTheNetworkWouldWithoutAsking()
        {
            using var server = new LoopbackServer();
            using var facade = new AssetServiceFacade(CallRecorder.Create<IServerEnvironmentManager>().Proxy, new ErrorLogger(),
                CallRecorder.Create<IAssetServiceGate>().Proxy, new SimulateOffline { PretendOffline = true });

            await Assert.ThrowsAsync<HttpRequestException>(() =>
                facade.GetDownloadUrlAsync(new Uri(server.BaseUrl + "/api/v1/assets/7/download"), new SecureCredential(), "Camtasia Editor 2027"));
            // A null Method shows the server saw no request, so the exception came from the facade
            // itself.
            Assert.Null(server.Method);
        }
    }
}
