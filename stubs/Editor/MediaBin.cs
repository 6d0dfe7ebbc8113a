// Stand-in for the native engine's media bin: it keeps the source files added to the project and the
// media placed on the timeline from them (a media id each), and reads nothing from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InteropDependencies;
using WPFCommonFiles.DataTypes;

namespace Editor
{
    public class MediaBin
    {
        public List<string> Sources { get; } = new List<string>();

        /// <summary>
        /// The source file of each media on the timeline, by media id, in the order placed.
        /// </summary>
        public Dictionary<ObjectId, string> TimelineMedia { get; } = new Dictionary<ObjectId, string>();

        /// <summary>
        /// Gives the id of a new media; the engine counts its ids from one counter.
        /// </summary>
        public Func<ObjectId> NextId { get; set; }

        public bool IsReady => true;

        public void AddMediaToBin(string[] arrFileName) => Sources.AddRange(arrFileName);

        public bool IsFileInSourceBin(string fileName) => Sources.Contains(fileName);

        public bool CanAddSourceToProject(string filePath) => File.Exists(filePath);

        /// <summary>
        /// A step capture is a Snagit collection file.
        /// </summary>
        public bool IsSnagxMediaCollection(string filePath) => Path.GetExtension(filePath).ToLower() == ".snagx";

        /// <summary>
        /// Files not yet in the bin are added to it; the media go on the mixer's existing tracks, so
        /// no track is created.
        /// </summary>
        public CreatedObjectIds AddMediaToTimeline(ObjectId mixerId, List<string> fileNames)
        {
            AddMediaToBin(fileNames.Where(f => !IsFileInSourceBin(f)).Distinct().ToArray());
            var created = new CreatedObjectIds();
            foreach (var fileName in fileNames)
            {
                var mediaId = NextId();
                TimelineMedia[mediaId] = fileName;
                created.MediaIds.Add(mediaId);
            }
            return created;
        }

        /// <summary>
        /// The media placed from a removed file leave the timeline with it; the stand-in holds no
        /// transfers.
        /// </summary>
        public void RemoveMediaFromBin(List<string> fileNames, List<int> transferIDs)
        {
            Sources.RemoveAll(fileNames.Contains);
            foreach (var mediaId in TimelineMedia.Where(m => fileNames.Contains(m.Value)).Select(m => m.Key).ToList())
                TimelineMedia.Remove(mediaId);
        }

        /// <summary>
        /// The files in the bin that no media on the timeline is placed from.
        /// </summary>
        public List<string> GetUnusedMedia() => Sources.Where(s => !TimelineMedia.ContainsValue(s)).ToList();

        public bool CanRemoveUnusedMedia() => GetUnusedMedia().Count > 0;

        public void RemoveUnusedMedia() => Sources.RemoveAll(GetUnusedMedia().Contains);

        /// <summary>
        /// The stand-in reads nothing from the files, so there is nothing to read again.
        /// </summary>
        public void UpdateMediaSources(List<string> fileNames)
        {
        }

        /// <summary>
        /// A project opened holds its own sources and nothing on the timeline.
        /// </summary>
        public void Open(IEnumerable<string> sources)
        {
            Sources.Clear();
            TimelineMedia.Clear();
            Sources.AddRange(sources);
        }
    }
}
