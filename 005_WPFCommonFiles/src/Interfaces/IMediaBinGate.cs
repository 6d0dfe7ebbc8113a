/*
 * Declares the media bin's operations: checking and adding source files, putting them on the
 * timeline, swapping, removing or replacing them, and selecting them on the timeline. Files are
 * named by path strings, while timeline placement is addressed by the mixer's ObjectId. Its events
 * report locked or hidden changes, bin item updates and loaded thumbnails. It also extends
 * IUncertain.
 */
using InteropDependencies;
using WPFCommonFiles.DataTypes;
using System;
using System.Collections.Generic;
using ReplaceMediaOptions = InteropDependencies.ReplaceMediaOptions;

namespace WPFCommonFiles.Interfaces
{
    public interface IMediaBinGate : IUncertain
    {
        bool CanAddSourceToProject(string filePath);
        bool IsFileInSourceBin(string fileName);
        /// <summary>
        /// These helpers each take a file path and read from it a collection flag, a list of step
        /// titles or a step count.
        /// </summary>
        bool IsSnagxMediaCollection(string filePath);
        List<string> GetSnagxStepTitles(string filePath);
        int GetStepCaptureStepQuantity(string filePath);
        void AddMediaToBin(string[] arrFileName);
        /// <summary>
        /// Puts newFile in place of fileToReplace wherever the project uses it; false when it
        /// could not.
        /// </summary>
        bool SwapSources(string fileToReplace, string newFile);
        /// <summary>
        /// Returns CreatedObjectIds, while the new-tracks variant returns nothing, so only this
        /// form reports what it created.
        /// </summary>
        CreatedObjectIds AddMediaToTimeline(ObjectId mixerId, List<string> fileNames);
        /// <summary>
        /// Like AddMediaToTimeline, with the media placed on new tracks of mixerId.
        /// </summary>
        void AddMediaToTimelineOnNewTracks(ObjectId mixerId, List<string> fileNames);
        /// <summary>
        /// Takes the file names together with a separate list of Int32 transfer IDs.
        /// </summary>
        void RemoveMediaFromBin(List<string> fileNames, List<Int32> transferIDs);

        /// <summary>
        /// CanRemoveUnusedMedia guards RemoveUnusedMedia, and GetUnusedMedia lists the affected
        /// paths as strings.
        /// </summary>
        bool CanRemoveUnusedMedia();
        void RemoveUnusedMedia();
        List<string> GetUnusedMedia();
        void UpdateMediaSources(List<string> fileNames);
        void ReplaceSelectedMediaOnTimeline(string replacementMedia, ReplaceMediaOptions replaceMediaOption);
        void ExtractScreenRecordingContents(List<string> fileNames, string mruImportFolder);

        bool IsFileInLockedOrInvisibleTrack(string strFilename);
        bool CanSelectOnTimeline(List<string> fileNames);
        void SelectMediaOnTimeline(List<string> fileNames);
        void RenameSourceFile(string oldFilePath, string newFilePath);
        event EventHandler UpdateMediaLockedOrHidden;

        event EventHandler<MediaBinItemEventArgs> UpdateBinItems;
        event EventHandler<BinThumbLoadedEventArgs> BinThumbLoaded;

    }
}
