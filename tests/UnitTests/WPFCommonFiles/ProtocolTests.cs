/*
 * Exercises the handlers that act on links given to the program: the logout handler raises the
 * main window, the recorder-options handler turns a link's query into recorder switches, and the
 * output handler passes the whole link on through an event. A local loop routes each link to every
 * handler that accepts it, while an editor state object gates the editor handlers.
 * ProtocolParser's reading of a query is checked on its own, and DownloadManager is checked to
 * pick the launcher whose scheme matches and to run that launcher's downloader exactly once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Downloads;
using Downloads.Protocol;
using InteropDependencies;
using ObsaDex.ExtensibilityFramework.Plugins;
using WPFCommonFiles.Recorder;
using Prism.Events;
using WPFCommonFiles.Events;
using WPFCommonFiles.Protocol;
using WPFCommonFiles.Protocol.ProtocolHandlers;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    public class ProtocolTests
    {
        [Fact]
        public void TheSignOutRedirectLinkIsTakenByTheLogoutHandlerAndRaisesTheMainWindow()
        {
            var aggregator = new EventAggregator();
            int raised = 0;
            // Counts publishes of the event, so the test can tell the handler raised it exactly
            // once.
            aggregator.GetEvent<BringMainWindowToFrontEvent>().Subscribe(() => raised++);
            IProtocolHandler handler = new LogoutProtocolHandler(aggregator);
            // The link the handler is built to accept, taken from its own parameters rather than
            // written out.
            string link = LogoutProtocolParameters.FormattedRedirectUri;

            Assert.True(handler.CanExecuteProtocol(link));
            handler.ExecuteProtocolAction(link);

            Assert.Equal(1, raised);
            // An authentication redirect carrying a code is not taken by the logout handler.
            Assert.False(handler.IsCompatibleProtocol(AuthenticationProtocolParameters.FormattedRedirectUri + "?code=abc"));
        }

        [Theory]
        [InlineData("obsadex://v2/logout")]
        [InlineData("other://v1/logout")]
        [InlineData("not a link")]
        [InlineData("")]
        public void ALinkOfAnotherVersionSchemeOrFormIsNotTaken(string link)
        {
            string scheme = LogoutProtocolParameters.ProtocolScheme;
            // Puts the real scheme into the first case, making it the right scheme with another
            // version; the other cases hold no such text and stay as written.
            link = link.Replace("obsadex", scheme);
            Assert.False(new LogoutProtocolHandler(new EventAggregator()).IsCompatibleProtocol(link));
        }

        [Fact]
        public void TheQueryOfALinkIsReadAndABadLinkRefused()
        {
            // Query values come back percent-decoded: "a%20b" is read as "a b".
            Assert.Equal("a b", ProtocolParser.Parse("scheme://v1/authenticate?code=a%20b")["code"]);
            Assert.Throws<InvalidProtocolException>(() => ProtocolParser.Parse("no link"));
        }

        private sealed class EditorState : IEditorState
        {
            public bool Ready = true;
            /// <summary>
            /// Ready decides whether the editor handlers accept a link; the test flips it to false
            /// midway.
            /// </summary>
            public bool CanEditorExecuteCommand() => Ready;
        }

        private sealed class RecorderLauncher : IRecorderLauncher
        {
            public readonly List<string> Launches = new List<string>();
            /// <summary>
            /// Throws so that any call here fails the test; only the editor path is expected to be
            /// used.
            /// </summary>
            public bool LaunchRecorder(string parameters) => throw new InvalidOperationException();
            /// <summary>
            /// Keeps every switch string passed in, in order, so the test can compare them exactly.
            /// </summary>
            public void LaunchRecorderFromEditor(string parameters) => Launches.Add(parameters);
        }

        [Fact]
        public void ALinkReachesOnlyTheHandlerForItAndNoneWhileTheEditorIsBusy()
        {
            var editorState = new EditorState();
            var recorder = new RecorderLauncher();
            var output = new OutputProtocolHandler(editorState);
            var handlers = new IProtocolHandler[]
            {
                new RecorderOptionsProtocolHandler(editorState, recorder), output, new LogoutProtocolHandler(new EventAggregator())
            };
            // Collects each link the output handler announces through its ProtocolStringReceived
            // event.
            var received = new List<string>();
            ((IProtocolContext)output).ProtocolStringReceived += (_, e) => received.Add(e.ProtocolString);

            // as the editor's command-line executor routes a link over the registered handlers
            void Route(string link)
            {
                // Every handler that accepts the link runs it, so one link could reach several
                // handlers; the assertions show each link reached only one.
                foreach (var handler in handlers.Where(h => h.CanExecuteProtocol(link)))
                {
                    handler.ExecuteProtocolAction(link);
                }
            }

            Route("obsadexcamtasia://v1/launchRecorder?recordCamera=false&recordScreen=true");
            Route("obsadexcamtasia://output/publish?id=7");
            editorState.Ready = false;
            // Same kind of link, but with Ready false the recorder handler must not accept it, so
            // no second launch appears.
            Route("obsadexcamtasia://v1/launchRecorder?recordCamera=true");

            // recordCamera=false gives -DisableWebcam and recordScreen=true gives
            // -EnableScreenRecording, each followed by a space, hence the trailing space.
            Assert.Equal(new[] { "-DisableWebcam -EnableScreenRecording " }, recorder.Launches);
            // The output link arrives whole, query included, and the launchRecorder links never
            // reach this handler.
            Assert.Equal(new[] { "obsadexcamtasia://output/publish?id=7" }, received);
        }

        [Fact]
        public void ALaunchRecorderLinkWithAnOptionNeitherTrueNorFalseStillLaunchesTheRecorder()
        {
            var recorder = new RecorderLauncher();

            new RecorderOptionsProtocolHandler(new EditorState(), recorder).ExecuteProtocolAction("obsadexcamtasia://v1/launchRecorder?recordCamera=yes&recordScreen=true");

            // A value that is neither true nor false adds no camera switch at all, yet the launch
            // still goes ahead with the screen switch.
            Assert.Equal(new[] { "-EnableScreenRecording " }, recorder.Launches);
        }

        private sealed class Downloader : IDownloader
        {
            /// <summary>
            /// Counts DownloadAsync calls so the test can check for a single run.
            /// </summary>
            public int Runs;
            public Task<string> InitializeDownloadFileLocationAsync() => Task.FromResult("");
            public Task<DownloadStatus> DownloadAsync() { Runs++; return Task.FromResult(DownloadStatus.Finished); }
            public void CancelDownload() { }
            public bool IsDownloading() => false;
            public WebHeaderCollection ResponseHeaders() => new WebHeaderCollection();
        }

        private sealed class Launcher : IDownloadLauncher
        {
            public readonly List<string> Urls = new List<string>();
            public readonly Downloader Downloader = new Downloader();
            /// <summary>
            /// Records each URL asked for and always returns the same downloader, so its Runs
            /// counter covers every download.
            /// </summary>
            public IDownloader GetNewDownloader(in Guid downloadId, string downloadUrl) { Urls.Add(downloadUrl); return Downloader; }
            /// <summary>
            /// The URL is the query's url value, percent-decoded by the parser.
            /// </summary>
            public Task<string> GetUrlFromProtocol(string protocol) => Task.FromResult(ProtocolParser.Parse(protocol)["url"]);
            /// <summary>
            /// Only links of the "store" scheme match this launcher.
            /// </summary>
            public bool IsProtocolSchemeMatching(string protocol) => DownloadProtocolParser.IsProtocolForScheme(protocol, "store");
        }

        [Fact]
        public async Task ADownloadLinkIsStartedByTheLauncherOfItsScheme()
        {
            var launcher = new Launcher();
            IDownloadManager manager = new DownloadManager(new[] { launcher });

            Assert.False(manager.IsDownloadProtocol("other://x?url=u"));
            // No launcher matches this link; the assertions below expect no URL request and no
            // download from it.
            await manager.DownloadAsync("other://x?url=u");
            Assert.True(manager.IsDownloadProtocol("store://asset?url=http%3A%2F%2F127.0.0.1%2Fa.zip"));
            await manager.DownloadAsync("store://asset?url=http%3A%2F%2F127.0.0.1%2Fa.zip");

            Assert.Equal(new[] { "http://127.0.0.1/a.zip" }, launcher.Urls);
            Assert.Equal(1, launcher.Downloader.Runs);
        }
    }
}
