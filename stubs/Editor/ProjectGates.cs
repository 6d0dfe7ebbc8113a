// Stand-in for the native engine's project gates: the project gate, the compatibility check, the
// project info gate, the exporter gate and the post-production gate. A project's content is the media in its bin, written
// and read as the project file's "sourceBin" entries (each a "src" path, relative to the project's
// folder or absolute). Nothing is rendered: a project frame asked for is a plain one of the project's
// background color (the editing dimensions gate's), no frame is saved and no player files are
// written; the stand-in holds no engine state (effects, interactivity, newer features) that could be
// incompatible, so the export check finds nothing incompatible.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using InteropDependencies.Production;

namespace Editor
{
    /// <summary>
    /// The project file as the stand-in writes and reads it.
    /// </summary>
    public static class ProjectFile
    {
        public static string Json(IEnumerable<string> sources)
        {
            return new JsonObject { ["sourceBin"] = new JsonArray(sources.Select(s => (JsonNode)new JsonObject { ["src"] = s }).ToArray()) }.ToJsonString();
        }

        /// <summary>
        /// The sources of a project file; none for a file that is missing or holds no source bin.
        /// </summary>
        public static List<string> Sources(string projectFilePath)
        {
            try
            {
                var sourceBin = JsonNode.Parse(File.ReadAllText(projectFilePath))?["sourceBin"] as JsonArray;
                return sourceBin?.Select(s => Path.Combine(Path.GetDirectoryName(projectFilePath), (string)s["src"])).ToList() ?? new List<string>();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException || e is ArgumentException)
            {
                return new List<string>();
            }
        }
    }

    /// <summary>
    /// What the project gate (<see cref="WPFCommonFiles.Interfaces.IProjectGate"/>, through
    /// <see cref="GateProxy"/>) answers; the engine reports a project's load through its events.
    /// </summary>
    public class ProjectGate
    {
        private readonly WPFCommonFiles.Interfaces.IEditingDimensionsDlg _dimensions;

        public ProjectGate(WPFCommonFiles.Interfaces.IEditingDimensionsDlg dimensions)
        {
            _dimensions = dimensions;
        }

        /// <summary>
        /// The stand-in renders no media, so the project's frame (of the whole project or the selection)
        /// is the size asked, filled with the project's background color; it is made on the calling thread.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource GetProjectFrame(double width, double height, bool selectionOnly)
        {
            int r = 0, g = 0, b = 0;
            _dimensions.GetBackgroundColor(ref r, ref g, ref b);
            return PlainFrame(width, height, r, g, b);
        }

        /// <summary>
        /// A Bgr32 frame of the size asked (at least a pixel each way), every pixel of the color given.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapSource PlainFrame(double width, double height, int r, int g, int b)
        {
            var (w, h) = (Math.Max(1, (int)width), Math.Max(1, (int)height));
            var pixels = Enumerable.Repeat(new[] { (byte)b, (byte)g, (byte)r, (byte)0 }, w * h).SelectMany(p => p).ToArray();
            return System.Windows.Media.Imaging.BitmapSource.Create(w, h, 96, 96, System.Windows.Media.PixelFormats.Bgr32, null, pixels, w * 4);
        }

        /// <summary>
        /// The stand-in draws no frame, so none is written.
        /// </summary>
        public void SaveProjectFrame(string projectPath, string thumbnailDestinationPath, double width, double height)
        {
        }
    }

    /// <summary>
    /// What the project compatibility gate answers: the check before an export passes.
    /// </summary>
    public class ProjectCompatibility
    {
        public bool CheckProjectIncompatibilityOnExporting() => true;
    }

    /// <summary>
    /// What the exporter gate answers: a media file's project holds that file alone.
    /// </summary>
    public class ExportPreparation
    {
        public string GenerateMediaProject(string fileName) => ProjectFile.Json(new[] { fileName });

        /// <summary>
        /// The stand-in's projects hold no markers.
        /// </summary>
        public List<long> GetMarkersGlobalTime(string projectFilePath) => new List<long>();

        public BatchError ValidateFileForBatch(string projectFilePath) => File.Exists(projectFilePath) ? BatchError.NoError : BatchError.ExportSourceMissing;
    }

    /// <summary>
    /// What the post-production gate is told: each production started (the part to produce, null for
    /// the whole project, and the project) and the player options of each produced video; as no
    /// captions are rendered, the player shows no caption bar (0 pixels high).
    /// </summary>
    public class Production
    {
        public List<(Tuple<long, long> SelectionRange, string Project)> Productions { get; } = new List<(Tuple<long, long>, string)>();

        public List<SmartPlayerOptions> PlayerOptions { get; } = new List<SmartPlayerOptions>();

        public void StartProduction(Tuple<long, long> selectionRange, string project) => Productions.Add((selectionRange, project));

        public void PostProduction(SmartPlayerOptions options) => PlayerOptions.Add(options);

        public int GetCaptionBarHeight(int width, int height) => 0;
    }

    /// <summary>
    /// What the project info gate answers of the project open: it holds media, and the markers and
    /// quizzes put on the timeline and the captions the captions gate keeps, so no hotspots or text; the timeline ends where its last
    /// media ends (the media bin's times; no track is kept hidden or muted). The stand-in reads nothing
    /// from the media, so media on the timeline is taken to have audio where it lies, as the
    /// production's own provider takes a source it cannot tell of. The stand-in renders no captions,
    /// so a produced video gets no caption bar (0 pixels high).
    /// </summary>
    public class ProjectInfo
    {
        private readonly MediaBin _mediaBin;
        private readonly TimelineGate _timelineGate;
        private readonly CaptionsEngine _captions;

        public ProjectInfo(MediaBin mediaBin, TimelineGate timelineGate, CaptionsEngine captions)
        {
            _mediaBin = mediaBin;
            _timelineGate = timelineGate;
            _captions = captions;
        }

        public bool HasAudio() => _mediaBin.TimelineMedia.Count > 0;

        public bool HasAudioInRange(long startTime, long endTime) =>
            _mediaBin.TimelineMedia.Keys.Any(m => _mediaBin.MediaStarts[m] < endTime && _mediaBin.MediaStarts[m] + MediaBin.MediaDuration > startTime);

        public bool HasCaptions() => _captions.HasCaptions();

        public int GetProductionCaptionBarHeight(int width, int height) => 0;

        public bool HasHotspots() => false;

        public bool HasMarkers() => _timelineGate.Markers.Count > 0;

        public bool HasQuizzes() => _timelineGate.Quizzes.Count > 0;

        public bool HasScreenText() => false;

        public long GetTimelineEndTimeNotIncludingHiddenAndMutedTracks() => _mediaBin.Duration;
    }
}
