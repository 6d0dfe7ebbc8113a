using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Registration;
using InteropDependencies.Registry;
using NeverTranslateNS;
using TeamLibrary;
using ObsaDex.Api.PresentationApi;

using WPFCamtasia.ViewModel;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Library;
using SystemInterface.IO;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Library.CloudTeamLibrary
{
    /// <summary>
    /// This class handles retrieving Team Library assets from Camtasia's cloud service.
    /// </summary>
    public class TeamLibraryRetriever : ITeamLibraryRetriever, IDisposable
    {
        // Controls the buffer size when copying asset to the cache directory
        private const int _bufferSizeKB = 80 * 1024;
        private readonly IPresentationApiWrapper _presentationApiWrapper;
        private readonly IIdentityService _identityService;
        private readonly IFile _file;
        private readonly IEditorInterop _editorInteropGate;
        private readonly ITeamLibraryFileManager _teamLibraryFileManager;
        private readonly IErrorLogger _errorLogger;

        public event EventHandler<AddAssetToTreeEventArgs> AssetAdded;
        public event EventHandler<TeamLibraryUpdatedEventArgs> TeamLibraryCategoryUpdated;

        private object _cancellationTokenSourceLock = new object();
        private CancellationTokenSource _cancellationTokenSourceForRetrievingTeamLibrary;

        private readonly object _inFlightDownloadsLock = new object();
        private readonly Dictionary<string, Task> _inFlightDownloads = new(StringComparer.OrdinalIgnoreCase);

        public TeamLibraryRetriever(
            IPresentationApiWrapper presentationApiWrapper,
            IIdentityService identityService,
            IEditorInterop editorInterop,
            IFile file,
            ITeamLibraryFileManager teamLibraryFileManager,
            IErrorLogger errorLogger)
        {
            _presentationApiWrapper = presentationApiWrapper ?? throw new ArgumentNullException(nameof(presentationApiWrapper));
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _editorInteropGate = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _teamLibraryFileManager = teamLibraryFileManager ?? throw new ArgumentNullException(nameof(teamLibraryFileManager));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));

            // Event subscriptions
            _identityService.SignedIn += GetTeamLibrary;
            _identityService.SignedOut += RemoveCurrentTeamLibrary;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _identityService.SignedIn -= GetTeamLibrary;
                _identityService.SignedOut -= RemoveCurrentTeamLibrary;
                CancelCurrentTokenSource();
            }
        }

        private void CancelCurrentTokenSource()
        {
            lock (_cancellationTokenSourceLock)
            {
                _cancellationTokenSourceForRetrievingTeamLibrary?.Cancel();
                _cancellationTokenSourceForRetrievingTeamLibrary?.Dispose();
                _cancellationTokenSourceForRetrievingTeamLibrary = null;
            }
        }

        
        #region _Event Handlers_
        /// <summary>
        /// async void because the event signature requires it; GetTeamLibraryAsync catches its own
        /// exceptions so none escape here.
        /// </summary>
        private async void GetTeamLibrary(object sender, SignedInEventArgs e)
        {
            await GetTeamLibraryAsync();
        }

        private void RemoveCurrentTeamLibrary(object sender, EventArgs e)
        {
            // Cancels any retrieval in flight before clearing, so a late response cannot rebuild
            // the tree after sign-out.
            CancelCurrentTokenSource();
            TeamLibraryCategoryUpdated?.Invoke(this, new TeamLibraryUpdatedEventArgs { UpdateType = TeamLibraryUpdateType.Removed });
        }
        #endregion

        /// <summary>
        /// Retrieve user's Team Libraries, Assets from the cloud and fire events to build the Team Libraries Branch.
        /// </summary>
        public async Task GetTeamLibraryAsync()
        {
            // Always clear the team library on call
            TeamLibraryCategoryUpdated?.Invoke(this, new TeamLibraryUpdatedEventArgs { UpdateType = TeamLibraryUpdateType.Removed });

            // Cancel any calls in flight
            CancellationToken token = CancellationToken.None;
            // Replacing the source under the lock ensures only the newest call holds a live token;
            // earlier calls see cancellation at their next check and stop adding nodes.
            lock (_cancellationTokenSourceLock)
            {
                _cancellationTokenSourceForRetrievingTeamLibrary?.Cancel();
                _cancellationTokenSourceForRetrievingTeamLibrary?.Dispose();
                _cancellationTokenSourceForRetrievingTeamLibrary = new CancellationTokenSource();
                token = _cancellationTokenSourceForRetrievingTeamLibrary.Token;
            }

            // The tree has already been cleared above, so a signed-out user ends with an empty
            // library.
            if (!_identityService.IsSignedIn())
            {
                return;
            }

            try
            {
                ICollection<TeamResponse> teams = await _presentationApiWrapper.GetTeamsAsync(token);
                // With no teams the Team Libraries category node is never created and no Added
                // event fires.
                if (teams.Any())
                {
                    await AddTeamLibraryAsync(teams, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing it's ok
            }
            catch (Exception exception)
            {
                _errorLogger.LogException(exception, nameof(GetTeamLibraryAsync));
            }
        }

        /// <summary>
        /// Adds top level Team Library assets to the Team Libraries Branch
        /// </summary>
        /// <param name="teams"> The users teams</param>
        /// <param name="token"> The CancellationToken</param>
        private async Task AddTeamLibraryAsync(ICollection<TeamResponse> teams, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // Add TeamLibraries Category
            LibraryAssetBasicProperty assetBasicProperty = new LibraryAssetBasicProperty
            {
                Category = LibraryDefines.TeamLibrariesCategory,
                DisplayName = LibraryDefines.TeamLibrariesCategory,
                IsFolder = true
            };
            AddAssetToTreeEventArgs eventArgs = new AddAssetToTreeEventArgs
            {
                RootAsset = null,
                AssetBasicProperty = assetBasicProperty
            };
            AssetAdded?.Invoke(this, eventArgs);
            // Result is filled in by the AssetAdded handler; with no subscriber it stays unset and
            // teams are added under it regardless.
            AssetViewModel category = eventArgs.Result;

            foreach (TeamResponse team in teams)
            {
                // Teams are loaded one after another so tree nodes appear in team order and a
                // cancellation stops between teams.
                await AddTeamAsync(team, category, token);
            }

            // Fired only after every team and folder has been added, so the view sees one Added
            // update per complete load.
            TeamLibraryCategoryUpdated?.Invoke(this, new TeamLibraryUpdatedEventArgs { UpdateType = TeamLibraryUpdateType.Added });
        }

        /// <summary>
        /// Adds teams to the Team Libraries Branch
        /// </summary>
        /// <param name="team"> The team we're building a team library for</param>
        /// <param name="parent"> The parent asset that the team's library will be populated under (Team Libraries Category)</param>
        /// <param name="token"> The CancellationToken</param>
        private async Task AddTeamAsync(TeamResponse team, AssetViewModel parent, CancellationToken token)
        {
            AssetViewModel teamAsset = AddFolderAsset(team.Name, parent, token);

            // A null folder hash requests the media at the team's root; subfolders pass their own
            // hash.
            var allMediaAssets = await _presentationApiWrapper.GetMediaAllAsync(team.TeamId, null, token);
            foreach (MediaDetails mediaDetails in allMediaAssets)
            {
                AddMediaAsset(mediaDetails, teamAsset, token);
            }
            FolderTreeNode folderTree = await _presentationApiWrapper.GetFolderTreeAsync(team.TeamId, token);
            foreach (FolderTreeNode folder in folderTree.SubFolders)
            {
                // Folder structure comes from one tree call, but media is fetched per folder, so a
                // deep tree costs one request per folder.
                await AddSubFolderAsync(folder, team.TeamId, teamAsset, token);
            }
        }

        /// <summary>
        /// Recursively add all subfolders of team to the Team Libraries Branch
        /// </summary>
        /// <param name="folder"> The folder we're adding to the library</param>
        /// <param name="teamId"> The id of the library's team</param>
        /// <param name="teamAsset"> The team asset we're putting the library under (the team)</param>
        /// <param name="token"> The cancellation token</param>
        private async Task AddSubFolderAsync(FolderTreeNode folder, string teamId, AssetViewModel teamAsset, CancellationToken token)
        {
            AssetViewModel subFolderAsset = AddFolderAsset(folder.Name, teamAsset, token);

            var allMedias = await _presentationApiWrapper.GetMediaAllAsync(teamId, folder.Hash, token);
            foreach (MediaDetails mediaDetails in allMedias)
            {
                AddMediaAsset(mediaDetails, subFolderAsset, token);
            }

            ICollection<FolderTreeNode> subFolders = folder.SubFolders;
            foreach (FolderTreeNode subFolder in subFolders)
            {
                await AddSubFolderAsync(subFolder, teamId, subFolderAsset, token);
            }
        }

        /// <summary>
        /// Add a folder to the Team Libraries Branch.
        /// This function also adds the folder to the Library Tree and notifies the view.
        /// </summary>
        /// <param name="folderName"> The name of the folder (displayed in the library to user)</param>
        /// <param name="parent"> The parent asset to put the folder under (for example, another folder asset or a team asset) </param>
        /// <param name="token"> The CancellationToken</param>
        /// <returns>The folder asset added to the tree</returns>
        private AssetViewModel AddFolderAsset(string folderName, AssetViewModel parent, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // Adds folder to the tree
            LibraryAssetBasicProperty property = new LibraryAssetBasicProperty
            {
                Category = LibraryDefines.TeamLibrariesCategory,
                DisplayName = folderName,
                IsFolder = true
            };
            AddAssetToTreeEventArgs eventArgs = new AddAssetToTreeEventArgs
            {
                RootAsset = parent,
                AssetBasicProperty = property
            };
            AssetAdded?.Invoke(this, eventArgs);
            // The handler supplies the created node; it becomes the parent for this folder's media
            // and subfolders.
            return eventArgs.Result;
        }

        /// <summary>
        /// Add a media asset to the Library under the provided parent.
        /// </summary>
        /// <param name="mediaDetails"> The media details returned by GetAllMedia</param>
        /// <param name="parent"> The asset to put the media asset under (media assets are never top level)</param>
        /// <param name="token"> The CancellationToken</param>
        private void AddMediaAsset(MediaDetails mediaDetails, AssetViewModel parent, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // Read for every media item so the current thumbnail height setting is used.
            int thumbnailHeight = _editorInteropGate.GetNativeConfigIntValue(NativeConfigType.MediaBin_ThumbnailHeight);
            LibraryAssetBasicProperty assetBasicProperty = TeamLibraryHelper.CreateLibraryAssetBasicPropertyFromMediaDetails(mediaDetails, thumbnailHeight);
            AddAssetToTreeEventArgs addAssetToTreeEventArgs = new AddAssetToTreeEventArgs
            {
                RootAsset = parent,
                AssetBasicProperty = assetBasicProperty
            };
            AssetAdded?.Invoke(this, addAssetToTreeEventArgs);
        }

        /// <summary>
        /// Downloads the team asset from the cloud to the current user's cache directory.
        /// 
        /// This function:
        /// 1. Checks if a download is already in progress
        /// 2. Returns true if asset already exists and creates a download task if asset does not exist
        /// 3. Wait for the download to complete
        /// 4. Removes the cached download task upon completion
        /// 
        /// </summary>
        /// <returns>Whether the asset is available in the cache.</returns>
        /// <param name="teamAsset"> The team asset to download to the cache</param> 
        public async Task<bool> DownloadAssetsAsync(AssetViewModel teamAsset)
        {
            // get the local cache path of the asset
            string assetFilePath = _teamLibraryFileManager.GetAssetFilePath(teamAsset);

            Task downloadTask = null;
            // Lookup, existence check and registration share one lock so two callers for the same
            // path never start two downloads; the path comparer ignores case.
            lock (_inFlightDownloadsLock)
            {
                if (!_inFlightDownloads.TryGetValue(assetFilePath, out downloadTask))
                {
                    // A file already in the cache leaves downloadTask null, which reports success
                    // without downloading.
                    if (!_teamLibraryFileManager.AssetExists(assetFilePath))
                    {
                        // create hash directory for asset
                        _teamLibraryFileManager.CreateAssetDirectory(teamAsset);
                        // downloads the asset from the cloud and put it in local cache
                        downloadTask = DownloadAssetToDiskAsync(teamAsset);
                        _inFlightDownloads[assetFilePath] = downloadTask;
                    }
                }
            }

            try
            {
                if (downloadTask == null)
                {
                    return true; // file already exists
                }

                await downloadTask;
                // Reached only if the await did not throw, so a failed or cancelled download
                // propagates as an exception rather than returning false.
                return downloadTask.IsCompleted && !downloadTask.IsFaulted && !downloadTask.IsCanceled;
            }
            finally
            {
                // The entry is removed only once the task has finished, and only if it is still
                // this task, so a newer download for the same path is left in place.
                if (downloadTask != null && downloadTask.IsCompleted)
                {
                    lock (_inFlightDownloadsLock)
                    {
                        if (_inFlightDownloads.TryGetValue(assetFilePath, out var currentTask) && ReferenceEquals(currentTask, downloadTask))
                        {
                            _ = _inFlightDownloads.Remove(assetFilePath);
                        }
                    }
                }
            }
        }

        private async Task DownloadAssetToDiskAsync(AssetViewModel teamAsset)
        {
            string assetFilePath = _teamLibraryFileManager.GetAssetFilePath(teamAsset);
            // Create a temp download file path and then move it once the download is complete
            string tempFilePath = assetFilePath + NeverTranslateClass.NeverTranslate(".downloading");
            try
            {
                using (FileResponse fileResponse = await _presentationApiWrapper.DownloadMediaAsync(teamAsset.AssetHash, null))
                using (Stream assetStream = fileResponse.Stream)
                {
                    if (assetStream.CanSeek)
                    {
                        // Rewinds streams that allow it so the copy starts from the first byte.
                        assetStream.Position = 0L;
                    }

                    // Opened for asynchronous I/O with no sharing so nothing reads the file while
                    // it is being written.
                    using (FileStream fileStream = new FileStream(tempFilePath, FileMode.Create, FileAccess.Write, FileShare.None, _bufferSizeKB, true))
                    {
                        await assetStream.CopyToAsync(fileStream, _bufferSizeKB);
                    }

                    // The move happens only after the file stream is closed, so the cached file is
                    // fully flushed when it appears.
                    _file.Move(tempFilePath, assetFilePath);
                }
            }
            catch (Exception exception)
            {
                _errorLogger.LogException(exception, nameof(DownloadAssetToDiskAsync));
                // Memory streams can sometimes partially copy to disk before failing hence, clean that up here
                _teamLibraryFileManager.DeleteFile(tempFilePath);
                // Both paths are deleted so a failure during or after the move leaves no cached
                // file that would later count as downloaded; the exception is rethrown so callers
                // see the failure.
                _teamLibraryFileManager.DeleteFile(assetFilePath);
                throw;
            }
        }
    }
}
