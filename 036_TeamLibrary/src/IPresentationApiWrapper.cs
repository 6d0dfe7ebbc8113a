using ObsaDex.Api.PresentationApi;

namespace TeamLibrary;

/// <summary>
/// Implementations sign each call with the current user's token and send it to the server chosen at
/// call time.
/// </summary>
public interface IPresentationApiWrapper
{
  /// <summary>
  /// Returns a collection of team information associated with the current user.
  /// </summary>
  Task<ICollection<TeamResponse>> GetTeamsAsync(CancellationToken cancellationToken = default);

  /// <summary>
  /// Returns a collection of all the video details associated with the specified team.
  /// </summary>
  /// <param name="teamId">Identifier of the team associated with the specified media.</param>
  /// <param name="folderHash">Limit search to items in the specified folder.</param>
  /// <param name="cancellationToken">Token to cancel the operation.</param>
  Task<ICollection<MediaDetails>> GetMediaAllAsync(
    string teamId,
    string? folderHash = null,
    CancellationToken cancellationToken = default);

  /// <summary>
  /// Returns the content of the folder tree.
  /// </summary>
  Task<FolderTreeNode> GetFolderTreeAsync(
    string teamId,
    CancellationToken cancellationToken = default);

  /// <summary>
  /// Download media with the provided <paramref name="hash"/> identifier.
  /// </summary>
  /// <param name="hash">Media hash.</param>
  /// <param name="versionId">Version ID.</param>
  /// <param name="cancellationToken">Defines a cancellation token.</param>
  Task<FileResponse> DownloadMediaAsync(
    string hash,
    string versionId,
    CancellationToken cancellationToken = default);
}
