/*
 * Copies one library asset into a "<DisplayName>.asset" folder. Every file in the directory that
 * holds Name is copied in, and a .assetproj among them is renamed to "<DisplayName>.assetproj" and
 * has its sourceBin paths shortened by the upgrader. The matching Asset30Info is then found by
 * file name. For a linked asset, CopyLinkedAsset also copies the referenced source files in and
 * rewrites the project, and the info is rebuilt as not linked. The info is finally written as
 * "<DisplayName>.info.json", and any IOException along the way is rethrown as AssetIOException
 * carrying the display name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InteropDependencies.AssetLibrary;
using Newtonsoft.Json;
using SharedManagedTypes.IOHelpers;
using WPFCommonFiles.Library.Exceptions;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public class Asset30Node : Asset30BaseItem
    {
        public Asset30Node(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }

        public string Name { get; private set; }
        public string DisplayName { get; private set; }

        public override string AssetsFolderName()
        {
            // E.g. DisplayName "Intro" gives the folder name "Intro.asset".
            return DisplayName + ".asset";
        }

        public override string AssetsDisplayName()
        {
            return DisplayName;
        }

        private static bool IsAssetproj(string file)
        {
            // The comparison ignores case, so ".ASSETPROJ" also counts.
            return string.Compare(Path.GetExtension(file), ".assetproj", true) == 0;
        }

        /// <summary>
        /// E.g. ".../Intro/proj.assetproj" with displayName "Intro" goes to
        /// "&lt;folder&gt;\Intro.assetproj", while "clip.mp4" keeps its own name.
        /// </summary>
        private static string GetNewFileLocation(string file, string folderPath, string displayName)
        {
            if (IsAssetproj(file))
            {
                return Path.Combine(folderPath, displayName + ".assetproj");
            }

            return Path.Combine(folderPath, Path.GetFileName(file));
        }

        public override void CopyTo(IEnumerable<Asset30Info> assetInformation, string directoryToPutAsset, IHardDriveStorage hardDriveStorage, IAssetLibraryGate assetLibraryGate, ILibrary30AssetUpgrader library30AssetUpgrader)
        {
            try
            {
                var folderForAsset = CreateFolderForAsset(directoryToPutAsset, hardDriveStorage);
                // Name is treated as a file path, and every file beside it in its directory is
                // copied, not just that file.
                var directoryName = Path.GetDirectoryName(Name);
                foreach (var file in hardDriveStorage.GetFiles(directoryName))
                {
                    var path = GetNewFileLocation(file, folderForAsset, DisplayName);
                    hardDriveStorage.CopyFile(file, path);
                    // The destination path is tested, which still ends in .assetproj after
                    // renaming, so the upgrader edits the copy and leaves the source untouched.
                    if (IsAssetproj(path))
                    {
                        library30AssetUpgrader.ConvertToRelativePathInSourceBin(path);
                    }
                }

                // Matching compares file names only, so entries from different directories with
                // the same file name all match and the first one wins.
                var infoWeEdit = assetInformation.Where(ai => Path.GetFileName(ai.AssetFullPathFileName) == Path.GetFileName(Name));
                if (!infoWeEdit.Any())
                {
                    // With no matching info the copied files stay in place but no .info.json is
                    // written.
                    return;
                }

                var singleInfo = infoWeEdit.First();
                if (singleInfo.IsLinkedAsset)
                {
                    CopyLinkedAsset(singleInfo, hardDriveStorage, folderForAsset, DisplayName);
                    // All fields are kept except the linked flag, which is cleared because the
                    // sources now sit inside the asset folder.
                    singleInfo = new Asset30Info(singleInfo.AssetType, singleInfo.AssetDescription,
                                                 singleInfo.AssetFullPathFileName, singleInfo.AssetDuration,
                                                 singleInfo.AssetCreator, false, singleInfo.AssetSize, singleInfo.AssetDimension,
                                                 singleInfo.AssetCreation, singleInfo.AssetLastModified);
                }

                var assetInfoFileName = Path.Combine(folderForAsset, DisplayName + ".info.json");
                assetLibraryGate.WriteInfoJson(assetInfoFileName, singleInfo);
            }
            catch (IOException ex)
            {
                throw new AssetIOException(AssetsDisplayName(), ex);
            }
        }

        /// <summary>
        /// Copies each sourceBin source into the asset folder, points src at the copy's file name,
        /// and writes the project over the .assetproj copied earlier.
        /// </summary>
        private void CopyLinkedAsset(Asset30Info assetInfo, IHardDriveStorage hardDriveStorage, string folderPath, string DisplayName)
        {
            // The project is read from the path recorded in the info, not from the copy made in
            // CopyTo.
            using (var file = new StreamReader(assetInfo.AssetFullPathFileName))
            {
                var fileContents = file.ReadToEnd();
                dynamic jsonObject = JsonConvert.DeserializeObject(fileContents);
                var sourceBin = jsonObject?.sourceBin;

                foreach (var node in sourceBin)
                {
                    string src = node?.src;
                    if (string.IsNullOrEmpty(src))
                    {
                        continue;
                    }
                    var path = GetNewFileLocation(src, folderPath, DisplayName);
                    hardDriveStorage.CopyFile(src, path);
                    // Changing node.src on the in-memory JSON is what makes the serialized project
                    // point at the local file name.
                    node.src = Path.GetFileName(path);
                }
                var sut = new JsonFileWriter<dynamic>(hardDriveStorage);
                // The write goes through JsonFileWriter, which overwrites the earlier copy only
                // when the folder exists and the JSON is neither empty nor "{}".
                sut.SerializeToFile(folderPath, DisplayName + ".assetproj", jsonObject);
            }
        }
    }
}
