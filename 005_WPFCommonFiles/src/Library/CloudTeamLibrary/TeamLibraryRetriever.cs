/*
 * Builds a team library tree in the asset library from the presentation API, and downloads
 * individual assets to disk on request. Signing in triggers a full rebuild and signing out cancels
 * it. Each rebuild cancels the previous one through a shared, lock-guarded cancellation token
 * source. It then raises AssetAdded for the root category, each team, each folder (recursively)
 * and each media item, and handlers return the created view models through the event args.
 * Concurrent downloads of the same path share one task kept in a dictionary, and each file is
 * written under a temporary name and moved into place only when complete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Library.CloudTeamLibrary;
using SystemInterface.IO;
using NeverTranslateNS;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Registry;

using ObsaDex.Api.PresentationApi;
using TeamLibrary;

using InteropDependencies.Registration;

using SharedManagedTypes.Logging;

namespace WPFCommonFiles.Library.CloudTeamLibrary
{
    public class TeamLibraryRetriever : ITeamLibraryRetriever, IDisposable
    {
        /// <summary>
        /// Guards the cancel, dispose and replace sequence on the token source, so calls from
        /// sign-in, sign-out and disposal do not interleave.
        /// </summary>
        private readonly object _cancellationTokenSourceLock = new object();
        /// <summary>
        /// Used as the byte count for both the FileStream buffer and CopyToAsync, so each buffer is
        /// 81920 bytes.
        /// </summary>
        private const int _bufferSizeKB = 81920;

        private readonly IPresentationApiWrapper _presentationApiWrapper;
        private readonly IIdentityService _identityService;
        private readonly IFile _file;
        private readonly IEditorInterop _editorInterop;
        private readonly ITeamLibraryFileManager _teamLibraryFileManager;
        private readonly IErrorLogger _errorLogger;

        /// <summary>
        /// Belongs to the most recent rebuild. It is null before the first rebuild and after
        /// sign-out or disposal.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSourceForRetrievingTeamLibrary;
        private readonly object _inFlightDownloadsLock = new();
        /// <summary>
        /// Keys compare case-insensitively, so paths that differ only in letter case share one
        /// download. All access goes through _inFlightDownloadsLock.
        /// </summary>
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
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _teamLibraryFileManager = teamLibraryFileManager ?? throw new ArgumentNullException(nameof(teamLibraryFileManager));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));

            // The identity service holds a reference to this instance through these handlers until
            // Dispose unsubscribes them.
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
                // Cancels any rebuild in progress, so it stops at its next token check.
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

        /// <summary>
        /// This is async void because it is an event handler, so the sender cannot observe any
        /// exception that escapes GetTeamLibraryAsync.
        /// </summary>
        private async void GetTeamLibrary(object sender, SignedInEventArgs e)
        {
            await GetTeamLibraryAsync();
        }

        private void RemoveCurrentTeamLibrary(object sender, EventArgs e)
        {
            CancelCurrentTokenSource();
            // Listeners are told to drop the team library even if no rebuild was running.
            TeamLibraryCategoryUpdated?.Invoke(this, new TeamLibraryUpdatedEventArgs { UpdateType = TeamLibraryUpdateType.Removed });
        }

        public async Task GetTeamLibraryAsync()
        {
            // Removed is raised first, so listeners clear the existing tree before new assets
            // arrive. This also happens when the user is not signed in, which leaves the library
            // empty.
            TeamLibraryCategoryUpdated?.Invoke(this, new TeamLibraryUpdatedEventArgs { UpdateType = TeamLibraryUpdateType.Removed });

            CancellationToken token;
            // Cancelling the old source before creating a new one stops an earlier rebuild from
            // adding assets into the tree being built now. The token is copied out so later steps
            // do not read the field, which another call may replace.
            lock (_cancellationTokenSourceLock)
            {
                _cancellationTokenSourceForRetrievingTeamLibrary?.Cancel();
                _cancellationTokenSourceForRetrievingTeamLibrary?.Dispose();
                _cancellationTokenSourceForRetrievingTeamLibrary = new CancellationTokenSource();
                token = _cancellationTokenSourceForRetrievingTeamLibrary.Token;
            }

            // The sign-in check comes after the token swap, so a call made while signed out still
            // cancels any earlier rebuild.
            if (!_identityService.IsSignedIn())
            { 
                return; 
            }

            try
            {
                // With no teams, no category node is added and Added is never raised, so the
                // library stays in the Removed state.
                ICollection<TeamResponse> teams = await _presentationApiWrapper.GetTeamsAsync(token);

                if (teams.Any())
                {
                    await AddTeamLibraryAsync(teams, token);
                }
            }
            catch (OperationCanceledException)
            {
                // no-op
            }
            catch (Exception e)
            {
                // We intentionally swallow exceptions to support air-gapped mode.
                // This code will throw if we aren't able to contact our servers.
                // In that case, we still want the team library to be there but
                // not to contain anything.
                _errorLogger.LogException(e);
            }
        }

        private async Task AddTeamLibraryAsync(ICollection<TeamResponse> teams, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // A null RootAsset puts the category at the tree root. Result is read back after the
            // event and becomes the parent of every team node.
            AddAssetToTreeEventArgs addAssetToTreeEventArgs = new()
            {
                RootAsset = null,
                AssetBasicProperty = new LibraryAssetBasicProperty
                {
                    Category = LibraryDefines.TeamLibrariesCategory,
                    DisplayName = LibraryDefines.TeamLibrariesCategory,
                    IsFolder = true
                }
            };

            AssetAdded?.Invoke(this, addAssetToTreeEventArgs);
            AssetViewModel category = addAssetToTreeEventArgs.Result;

            foreach (TeamResponse team in teams)
            {
                await AddTeamAsync(team, category, token);
            }

            // Added is raised only after every team, folder and media item has been added. A
            // cancellation partway through skips it.
            TeamLibraryCategoryUpdated?.Invoke(this, new TeamLibraryUpdatedEventArgs { UpdateType = TeamLibraryUpdateType.Added });
        }

        private async Task AddTeamAsync(TeamResponse team, AssetViewModel parent, CancellationToken token)
        {
            // Passing null as the folder fetches the media the code treats as the team's default
            // folder. Those items go directly under the team node, before any subfolders.
            AssetViewModel teamAsset = AddFolderAsset(team.Name, parent, token);
            ICollection<MediaDetails> mediaInDefaultFolder = await _presentationApiWrapper.GetMediaAllAsync(team.TeamId, null, token);
            foreach (MediaDetails mediaDetails in mediaInDefaultFolder)
            {
                AddMediaAsset(mediaDetails, teamAsset, token);
            }

            // The returned root node is not added as a folder itself; its subfolders are attached
            // under the team node.
            FolderTreeNode treeOfFoldersInTheTeam = await _presentationApiWrapper.GetFolderTreeAsync(team.TeamId, token);
            foreach (FolderTreeNode subFolder in treeOfFoldersInTheTeam.SubFolders)
            {
                await AddSubFolderAsync(subFolder, team.TeamId, teamAsset, token);
            }
        }

        /// <summary>
        /// Recurses depth-first: add the folder node, then the media fetched by the folder hash,
        /// then each child folder. This makes one media request per folder.
        /// </summary>
        private async Task AddSubFolderAsync(FolderTreeNode folder, string teamId, AssetViewModel teamAsset, CancellationToken token)
        {
            AssetViewModel subFolderAsset = AddFolderAsset(folder.Name, teamAsset, token);
            ICollection<MediaDetails> mediaInFolder = await _presentationApiWrapper.GetMediaAllAsync(teamId, folder.Hash, token);
            foreach (MediaDetails mediaDetails in mediaInFolder)
            {
                AddMediaAsset(mediaDetails, subFolderAsset, token);
            }

            ICollection<FolderTreeNode> subFolders = folder.SubFolders;
            foreach (FolderTreeNode subFolder in subFolders)
            {
                await AddSubFolderAsync(subFolder, teamId, subFolderAsset, token);
            }
        }

        private AssetViewModel AddFolderAsset(string folderName, AssetViewModel parent, CancellationToken token)
        {
            // Checked before each node, so a cancelled rebuild stops raising AssetAdded quickly;
            // the resulting OperationCanceledException is swallowed in GetTeamLibraryAsync.
            token.ThrowIfCancellationRequested();

            AddAssetToTreeEventArgs tl = new()
            {
                RootAsset = parent,
                AssetBasicProperty = new LibraryAssetBasicProperty
                {
                    Category = LibraryDefines.TeamLibrariesCategory,
                    DisplayName = folderName,
                    IsFolder = true
                }
            };

            AssetAdded?.Invoke(this, tl);
            return tl.Result;
        }

        private void AddMediaAsset(MediaDetails mediaDetails, AssetViewModel parent, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // Read from native config for every media item and passed to the helper that builds
            // the asset's properties.
            int maxLibAssetDisplayNameLength = _editorInterop.GetNativeConfigIntValue(NativeConfigType.kNativeConfigType_MaxLibAssetDisplayNameLength); 

            AddAssetToTreeEventArgs addAssetToTreeEventArgs = new()
            {
                RootAsset = parent,
                AssetBasicProperty = TeamLibraryHelper.CreateLibraryAssetBasicPropertyFromMediaDetails(mediaDetails, maxLibAssetDisplayNameLength)
            };

            AssetAdded?.Invoke(this, addAssetToTreeEventArgs);
        }

        /// <summary>
        /// Returns once the file at assetFilePath already exists, or once the shared download for
        /// that path completes. A failure in that download is rethrown to every caller awaiting it.
        /// </summary>
        public async Task DownloadAssetsAsync(string assetFilePath, string assetHash)
        {
            string directory = Path.GetDirectoryName(assetFilePath);

            Task downloadTask = null;

            lock (_inFlightDownloadsLock)
            {
                // A second caller for the same path awaits the task the first caller started
                // instead of starting another download.
                if (_inFlightDownloads.TryGetValue(assetFilePath, out downloadTask))
                {
                    // already being downloaded, just await
                }
                else
                {
                    // The existence check and the task registration happen under one lock, so two
                    // callers cannot both see a missing file and both start downloads.
                    if (_teamLibraryFileManager.AssetExists(assetFilePath))
                    {
                        // already exists, nothing to do
                        return;
                    }

                    _teamLibraryFileManager.CreateAssetDirectory(directory);

                    downloadTask = DownloadAssetToDiskAsync(assetFilePath, assetHash);
                    _inFlightDownloads[assetFilePath] = downloadTask;
                }
            }

            try
            {
                await downloadTask;
            }
            finally
            {
                // A finished task, whether it succeeded or failed, is removed, so a later call
                // either finds the file or retries the download. The reference check keeps a newer
                // task registered for the same path from being removed.
                if (downloadTask != null && downloadTask.IsCompleted)
                {
                    lock (_inFlightDownloadsLock)
                    {
                        if (_inFlightDownloads.TryGetValue(assetFilePath, out Task currentTask) && ReferenceEquals(currentTask, downloadTask))
                        {
                            _inFlightDownloads.Remove(assetFilePath);
                        }
                    }
                }
            }
        }

        private async Task DownloadAssetToDiskAsync(string assetFilePath, string assetHash)
        {
            // For example, "a.mp4" downloads to "a.mp4.downloading", so the final path only
            // appears when the move at the end runs.
            string tempFilePath = assetFilePath + NeverTranslateClass.NeverTranslate(".downloading");

            try
            {
                // The default token ties this download to no cancellation source, so cancelling a
                // rebuild does not stop it.
                using (FileResponse fileResponse = await _presentationApiWrapper.DownloadMediaAsync(assetHash, null, default))
                using (var input = fileResponse.Stream)
                {
                    // Some API responses leave the stream positioned at the end; reset if possible
                    if (input.CanSeek)
                    {
                        input.Position = 0;
                    }

                    using (var output = new FileStream(
                               tempFilePath,
                               FileMode.Create,
                               FileAccess.Write,
                               FileShare.None,
                               _bufferSizeKB,
                               useAsync: true))
                    {
                        await input.CopyToAsync(output, _bufferSizeKB);
                    }

                    // Only make it visible once it’s complete
                    _file.Move(tempFilePath, assetFilePath);
                }
            }
            catch (Exception e)
            {
                // On any failure, both the temporary file and the final file are deleted before
                // rethrowing. Awaiting callers see the exception, and a later call starts fresh.
                _errorLogger.LogException(e);
                _teamLibraryFileManager.DeleteFile(tempFilePath);
                _teamLibraryFileManager.DeleteFile(assetFilePath);
                throw;
            }
        }

        /// <summary>
        /// Handlers create the tree node and return it through Result on the event args. Result is
        /// read for the category and folders but ignored for media.
        /// </summary>
        public event EventHandler<AddAssetToTreeEventArgs> AssetAdded;
        public event EventHandler<TeamLibraryUpdatedEventArgs> TeamLibraryCategoryUpdated;
    }

    /// <summary>
    /// Carries whether the team library was removed or added.
    /// </summary>
    public class TeamLibraryUpdatedEventArgs : EventArgs
    {
        public TeamLibraryUpdateType UpdateType { get; set; }
    }
}
