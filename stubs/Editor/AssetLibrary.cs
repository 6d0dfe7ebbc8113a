// Stand-in for the engine's asset library gate (answered through GateProxy): it makes a library asset
// of each media file it is given (a folder named for the file with the ".asset" extension, holding a
// copy of the file, an asset project naming it and the asset's basic information), and one of the media
// placed from files that are selected on the timeline (named as the user chose, holding a copy of each
// one's file), reports the assets added or the files it could not add, reads and writes the basic information (and an older library's
// asset information, converted) and writes a library package's version file; an asset added to the
// timeline places its project's media there, on the main timeline's mixer, and is marked used now. It
// renders no thumbnails: an asset's thumbnail is a blank placeholder image.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using InteropDependencies;
using InteropDependencies.AssetLibrary;

namespace Editor
{
    public class AssetLibrary
    {
        /// <summary>
        /// Set by the engine: raises the gate's event of the given name.
        /// </summary>
        public Action<string, EventArgs> Reported { get; set; }

        /// <summary>
        /// Set by the engine: places the files' media on the main timeline.
        /// </summary>
        public Action<List<string>> AddToTimeline { get; set; }

        /// <summary>
        /// An asset (its ".asset" folder or its project) adds the media its project names; another file adds itself.
        /// </summary>
        public void AddAssetsToTimeline(List<string> fileNames)
        {
            AddToTimeline(fileNames.SelectMany(path => Directory.Exists(path) ? Directory.GetFiles(path, "*.assetproj").SelectMany(ProjectFile.Sources)
                : Path.GetExtension(path) == ".assetproj" ? ProjectFile.Sources(path) : new List<string> { path }).ToList());
        }

        /// <summary>
        /// The assets' basic information records them as used now.
        /// </summary>
        public void UpdateLastUsedDateForAssets(List<string> fileNames)
        {
            foreach (var infoFile in fileNames.SelectMany(path => Directory.Exists(path) ? Directory.GetFiles(path, "*.info.json") : new[] { Path.ChangeExtension(path, ".info.json") }).Where(File.Exists))
            {
                var info = JsonNode.Parse(File.ReadAllText(infoFile));
                info["Last Used"] = DateTime.Now.ToString("o");
                File.WriteAllText(infoFile, info.ToJsonString());
            }
        }

        /// <summary>
        /// Set by the engine: the media placed from files that are selected on the timeline, each with its file.
        /// </summary>
        public Func<Dictionary<ObjectId, string>> SelectedMedia { get; set; }

        public bool CanAddSelectionToLibrary() => SelectedMedia().Count > 0;

        public List<ObjectId> GetMediaIdsFromSelection() => SelectedMedia().Keys.ToList();

        /// <summary>
        /// The asset holds the selected media's files; the stand-in's asset project keeps its sources
        /// alone, so no canvas size is kept with them.
        /// </summary>
        public bool CreateAssetFromSelection(string assetParentFolder, string assetDisplayName, bool shouldUseCanvasSize)
        {
            var files = SelectedMedia().Values.Where(File.Exists).Distinct().ToList();
            if (files.Count == 0)
                return false;
            var folder = CreateAsset(files, assetDisplayName, assetParentFolder);
            Reported?.Invoke(nameof(IAssetLibraryGate.AssetAdded), new LibraryAssetAddedEventArgs { AssetFolderList = new List<string> { folder }, FileNames = files });
            return true;
        }

        public void CreateAssetFromFiles(IEnumerable<string> fileNames, string destinationName, bool isSilentImport, Guid importId)
        {
            var added = fileNames.Where(File.Exists).ToList();
            var folders = added.Select(file => CreateAsset(new List<string> { file }, Path.GetFileNameWithoutExtension(file), destinationName)).ToList();
            var failed = fileNames.Except(added).ToList();
            if (failed.Count > 0)
                Reported?.Invoke(nameof(IAssetLibraryGate.AssetFailedToBeAdded), new LibraryAssetFailedToBeAddedEventArgs { FileNames = failed, ImportId = importId });
            if (folders.Count > 0)
                Reported?.Invoke(nameof(IAssetLibraryGate.AssetAdded), new LibraryAssetAddedEventArgs { AssetFolderList = folders, FileNames = added, ImportId = importId, IsSilentImport = isSilentImport });
        }

        private string CreateAsset(List<string> files, string name, string destinationName)
        {
            var folder = Path.Combine(destinationName, name + ".asset");
            for (var i = 2; Directory.Exists(folder); i++)
                folder = Path.Combine(destinationName, $"{name} ({i}).asset");
            Directory.CreateDirectory(folder);
            files.ForEach(file => File.Copy(file, Path.Combine(folder, Path.GetFileName(file)), true));
            var assetProject = Path.Combine(folder, name + ".assetproj");
            File.WriteAllText(assetProject, ProjectFile.Json(files.Select(Path.GetFileName)));
            SaveBasicInfoForAsset(assetProject);
            return folder;
        }

        /// <summary>
        /// Writes the asset's basic information (a new id, created and last used now) beside its project.
        /// </summary>
        public void SaveBasicInfoForAsset(string assetPath)
        {
            var now = DateTime.Now.ToString("o");
            File.WriteAllText(Path.ChangeExtension(assetPath, ".info.json"), new JsonObject { ["Asset Id"] = Guid.NewGuid().ToString(), ["Created"] = now, ["Last Used"] = now }.ToJsonString());
        }

        /// <summary>
        /// The asset's information from an older library, written as a new asset's (a new id, created
        /// and last changed as it was) with the rest of what the older library held.
        /// </summary>
        public void WriteInfoJson(string filePath, Asset30Info assetInfo)
        {
            File.WriteAllText(filePath, new JsonObject
            {
                ["Asset Id"] = Guid.NewGuid().ToString(), ["Created"] = assetInfo.AssetCreation.ToString("o"), ["Last Used"] = assetInfo.AssetLastModified.ToString("o"),
                ["Type"] = assetInfo.AssetType, ["Description"] = assetInfo.AssetDescription, ["Creator"] = assetInfo.AssetCreator, ["Duration"] = assetInfo.AssetDuration.TotalSeconds,
                ["Size"] = assetInfo.AssetSize, ["Width"] = assetInfo.AssetDimension.Width, ["Height"] = assetInfo.AssetDimension.Height, ["Linked"] = assetInfo.IsLinkedAsset
            }.ToJsonString());
        }

        /// <summary>
        /// The asset's thumbnail beside its project (its name with ".thumb.png", which the library
        /// reads): the stand-in renders no frame, so it is one blank (transparent) pixel.
        /// </summary>
        public void SaveThumbImageForAsset(string assetPath)
        {
            var encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(System.Windows.Media.Imaging.BitmapSource.Create(1, 1, 96, 96, System.Windows.Media.PixelFormats.Bgra32, null, new byte[4], 4)));
            using var file = File.Create(Path.ChangeExtension(assetPath, ".thumb.png"));
            encoder.Save(file);
        }

        public void LoadBasicInfoForAsset(string infoFileName, ILibraryAssetBasicProperty assetProperty)
        {
            var info = JsonNode.Parse(File.ReadAllText(infoFileName));
            assetProperty.AssetId = (string)info["Asset Id"];
            assetProperty.CreatedDate = DateTime.Parse((string)info["Created"]);
            assetProperty.LastUsedDate = DateTime.Parse((string)info["Last Used"]);
            assetProperty.IsCompatible = true;
        }

        public void WritePackageFileContents(string filePath, string libraryVersion)
        {
            File.WriteAllText(filePath, new JsonObject { ["LibraryVersion"] = libraryVersion }.ToJsonString());
        }
    }
}
