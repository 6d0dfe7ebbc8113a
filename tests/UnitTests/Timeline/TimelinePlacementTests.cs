using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Editor;
using InteropDependencies;
using WPFCamtasia.Initialization;
using WPFCamtasia.MediaBin;
using WPFCommonFiles;
using WPFCommonFiles.Bridge;
using WPFCommonFiles.MediaBin;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.TimelineViewModel;
using Xunit;

namespace UnitTests.Timeline
{
    /// <summary>
    /// Media placed on the timeline as the engine reports them to the timeline's view model (which
    /// needs WPF, so the reports are read here): a Zoom meeting imported through the composition goes
    /// to the engine's bin and onto new tracks of the active timeline, each media with its start and
    /// duration.
    /// </summary>
    [Collection("Zoom service")]
    public class TimelinePlacementTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string _oldDocuments = Environment.GetEnvironmentVariable("XDG_DOCUMENTS_DIR");

        public void Dispose() => Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", _oldDocuments);

        [Fact]
        public void AZoomMeetingGoesOnNewTracksOfTheActiveTimelineEachMediaWithItsStartAndDuration()
        {
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory.CreateDirectory(Path.Combine(_folder, "Documents")).FullName);
            var engine = new EditorEngine(_folder);
            var container = EditorComposition.CreateContainer(engine.Gates);
            var reported = new List<(string Name, EventArgs Args)>();
            var raise = engine.MediaBin.Reported;
            engine.MediaBin.Reported = (name, e) => { reported.Add((name, e)); raise(name, e); };
            // The bin's importer (its file dialog carries WPF types) adds the files to the engine's bin.
            var (importer, importerRecorder) = Recorder<IMediaImporter>.Create();
            importerRecorder.Answer("ImportFiles", a =>
            {
                var files = ((IEnumerable<string>)a[0]).ToArray();
                engine.MediaBin.AddMediaToBin(files);
                return files;
            });
            container.RegisterInstance(importer);
            var mixerId = new ObjectId(7);
            var (host, hostRecorder) = Recorder<IMediaHost>.Create();
            hostRecorder.Answer("get_MixerId", _ => mixerId);
            var (tabs, tabsRecorder) = Recorder<ITimelineTabContainerViewModel>.Create();
            tabsRecorder.Answer("get_ActiveMediaHost", _ => host);
            container.RegisterInstance(tabs);
            container.RegisterInstance(Recorder<IBridgeLauncher>.Create().Proxy);
            var download = Directory.CreateDirectory(Path.Combine(_folder, "download")).FullName;
            var recordings = new[] { "speaker.mp4", "screen.mp4" }.Select(name => Path.Combine(download, name)).ToList();
            recordings.ForEach(path => File.WriteAllText(path, path));

            container.Resolve<ZoomMediaImporter>().ImportComplete(recordings, recordings.Select(Path.GetFileName), true, Array.Empty<string>());

            var added = reported.Where(r => r.Name == "MediaAddedToTrack").Select(r => (MediaAddedToTrackEventArgs)r.Args).ToList();
            Assert.Equal(new[] { "speaker.mp4", "screen.mp4" }, added.Select(a => a.DisplayName));
            Assert.Equal(engine.Mixer.TracksOf(mixerId), added.Select(a => a.TrackId));
            Assert.All(added, a => Assert.Equal((0L, Editor.MediaBin.MediaDuration, 1.0), (a.StartTime, a.Duration, a.Stretch)));
            // The timeline lasts as long as its longest track.
            Assert.Equal(Editor.MediaBin.MediaDuration, ((TimelineDurationEventArgs)reported.Last(r => r.Name == "TimelineDurationChanged").Args).Duration);
        }
    }
}
