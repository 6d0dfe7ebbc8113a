using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Zoom;
using Zoom.DataTypes;
using Zoom.Import;
using Zoom.Properties;
using Zoom.ViewModel;

namespace UnitTests.Zoom
{
    /// <summary>
    /// The meeting service on loopback for the import's jobs: the auth connection (code-1 signs
    /// in), the listing of the user's recordings (the newest 30-day window in two pages: the
    /// "Weekly" meeting's screen and speaker files, chat file and transcript, its status spelled
    /// "Completed", then the "Review" meeting's gallery file and a file the service no longer has;
    /// older windows hold the "Planning" meeting, still processing) and the recording files. It
    /// points the plug-in's settings at itself and makes the import with the browser that signs in.
    /// </summary>
    internal sealed class ZoomCloud : IDisposable
    {
        private readonly AuthConnection _authConnection = new AuthConnection((grantType, grant) => grant == "code-1" ? 3600 : null);
        private readonly LoopbackZoomService _service;

        public ZoomCloud(string recordingsDirectory)
        {
            _service = new LoopbackZoomService(request =>
            {
                string name = request.Url.AbsolutePath.Substring(1);
                if (name != "v2/users/me/recordings")
                    return Files.TryGetValue(name.Replace("rec/", ""), out var file) ? (200, file) : (404, new byte[0]);
                if (ListingStatus != 200)
                    return (ListingStatus, new byte[0]);
                bool newest = request.QueryString["to"] == DateTime.Today.ToString("yyyy-MM-dd");
                var page = !newest ? Page(null, Meeting(3, "Planning", "processing", ("planning.mp4", "shared_screen", "MP4")))
                    : request.QueryString["next_page_token"] == "p2" ? Page(null, Meeting(2, "Review", "completed", ("gallery.mp4", "shared_screen_with_gallery_view", "MP4"), ("missing.mp4", "shared_screen", "MP4")))
                    : Page("p2", Meeting(1, "Weekly", "Completed", ("screen.mp4", "shared_screen", "MP4"), ("speaker.mp4", "active_speaker", "MP4"),
                        ("chat.txt", "chat_file", "CHAT"), ("transcript.vtt", "audio_transcript", "TRANSCRIPT")));
                return (200, Encoding.UTF8.GetBytes(page.ToString()));
            });
            Settings.Default.ZoomApiUrl = _service.BaseUrl;
            Import = new ZoomImport(new ZoomPlugin(), null, "zoom", _authConnection.Browser("code-1"), recordingsDirectory, dialog => Dialog = dialog);
        }

        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>
        {
            ["screen.mp4"] = Enumerable.Range(0, 300000).Select(i => (byte)i).ToArray(),
            ["speaker.mp4"] = Encoding.UTF8.GetBytes("speaker"),
            ["gallery.mp4"] = Encoding.UTF8.GetBytes("gallery"),
            ["chat.txt"] = Encoding.UTF8.GetBytes("chat"),
            ["transcript.vtt"] = Encoding.UTF8.GetBytes("WEBVTT"),
        };

        public ConcurrentQueue<string> Requests => _service.Requests;

        /// <summary>
        /// The status the listing of recordings answers with; any other than 200 comes with no body.
        /// </summary>
        public int ListingStatus { get; set; } = 200;

        public ZoomImport Import { get; }

        /// <summary>
        /// The dialog's view model, as the import showed it.
        /// </summary>
        public ZoomImportViewModel Dialog { get; private set; }

        /// <summary>
        /// Imports the group as its button does and waits until its download finished.
        /// </summary>
        public async Task ImportAsync(RecordingsGroupViewModel group)
        {
            var finished = new TaskCompletionSource();
            group.PropertyChanged += (sender, e) =>
            {
                if (group.DownloadStatus == DownloadStatus.DownloadFinished)
                    finished.TrySetResult();
            };
            Dialog.ImportCommand.Execute(group);
            await finished.Task.WaitAsync(TimeSpan.FromSeconds(20));
        }

        private static JObject Page(string nextPageToken, JObject meeting) =>
            new JObject { ["next_page_token"] = nextPageToken, ["meetings"] = new JArray(meeting) };

        private JObject Meeting(long id, string topic, string status, params (string name, string type, string fileType)[] files) => new JObject
        {
            ["uuid"] = "u" + id, ["id"] = id, ["topic"] = topic, ["start_time"] = "2026-01-02T10:00:00Z",
            ["recording_files"] = new JArray(files.Select(f => new JObject
            {
                ["id"] = f.name, ["file_size"] = 10, ["recording_start"] = "2026-01-02T10:00:00Z", ["recording_type"] = f.type,
                ["file_extension"] = f.name.Split('.')[1].ToUpper(), ["file_type"] = f.fileType, ["download_url"] = _service.BaseUrl + "/rec/" + f.name, ["status"] = status
            }))
        };

        public void Dispose()
        {
            _service.Dispose();
            _authConnection.Dispose();
        }
    }
}
