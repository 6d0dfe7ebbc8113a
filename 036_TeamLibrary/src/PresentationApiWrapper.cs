using System.Net.Http;
using ObsaDex.Api.PresentationApi;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace TeamLibrary;

/// <summary>
/// Provides strongly typed access to the PresentationApi using the PresentationApiClient from
/// ObsaDex.OpenApi.PresentationApi.
/// </summary>
public class PresentationApiWrapper : IPresentationApiWrapper
{
  private readonly ISignInContext<OAuthAuthenticationInfo> _signInContext;
  private readonly HttpClient _httpClient;

  // Shared HttpClient instance to avoid socket exhaustion
  private static readonly HttpClient _sharedHttpClient = new HttpClient
  {
    Timeout = TimeSpan.FromSeconds(30)
  };

  // Function that returns the current server environment ("dev", "stage", or null for production).
  // Injected as a delegate so the value is read at call time (when the user has selected their
  // environment), rather than at construction time (when it hasn't been chosen yet).
  private readonly Func<string?> _getServerEnvironment;

  /// <summary>
  /// Every public instance shares one static HttpClient with a 30 second timeout; only the server
  /// URL and token differ between calls.
  /// </summary>
  public PresentationApiWrapper(
    ISignInContext<OAuthAuthenticationInfo> signInContext,
    Func<string?> getServerEnvironment)
    : this(signInContext, _sharedHttpClient, getServerEnvironment) { }

  private PresentationApiWrapper(
    ISignInContext<OAuthAuthenticationInfo> signInContext,
    HttpClient httpClient,
    Func<string?> getServerEnvironment)
  {
    // All three dependencies are required; a null fails at construction rather than on the first
    // request.
    _signInContext = signInContext ?? throw new ArgumentNullException(nameof(signInContext));
    _httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
    _getServerEnvironment = getServerEnvironment ?? throw new ArgumentNullException(nameof(getServerEnvironment));
  }

  /// <summary>
  /// Creates a transient PresentationApiClient configured with the current auth token.
  /// The token provider reads the current access token each time it is called.
  /// </summary>
  private PresentationApiClient CreatePresentationApiClient()
  {
    // A new client is built for each call, so the token and base URL are never cached between
    // requests.
    var config = new PresentationApiConfiguration(
      tokenProvider: () =>
      {
        // The decrypted credential is copied into a string and the char buffer is cleared right
        // away, so the plain token lives in the array only for this call; the string copy cannot
        // be cleared.
        var creds = _signInContext.GetAuthenticationInfo().AccessToken.GetDecryptedCredential();
        var stringCreds = new string(creds);
        Routines.Utils.SecureCredential.ClearDecryptedCredential(creds);
        return Task.FromResult(stringCreds);
      },
      authScheme: "Bearer");

    var client = new PresentationApiClient(config, _httpClient);
    // The environment delegate is read here, per call, so a server choice made after construction
    // still takes effect on the next request.
    client.BaseUrl = TeamLibraryEndpoint.GetScreencastEndpoint(_getServerEnvironment());
    return client;
  }

  #region Public Methods

  public async Task<ICollection<TeamResponse>> GetTeamsAsync(CancellationToken cancellationToken = default)
  {
    var presentationApiClient = CreatePresentationApiClient();
    // An empty string is passed for the first argument of the generated client's call rather than
    // null.
    return await presentationApiClient.GetTeamsAsync(string.Empty, cancellationToken);
  }

  public async Task<ICollection<MediaDetails>> GetMediaAllAsync(
    string teamId,
    string? folderHash,
    CancellationToken cancellationToken = default)
  {
    var presentationApiClient = CreatePresentationApiClient();
    // A null folderHash is passed through as the folder filter.
    return await presentationApiClient.GetMediaAllAsync(
      teamId: teamId,
      on_Behalf_Of: string.Empty,
      folderHash: folderHash,
      cancellationToken: cancellationToken);
  }

  public async Task<FolderTreeNode> GetFolderTreeAsync(
    string teamId,
    CancellationToken cancellationToken = default)
  {
    var presentationApiClient = CreatePresentationApiClient();
    return await presentationApiClient.GetFolderTreeAsync(string.Empty, null, teamId, cancellationToken);
  }

  public async Task<FileResponse> DownloadMediaAsync(
    string hash,
    string versionId,
    CancellationToken cancellationToken = default)
  {
    var presentationApiClient = CreatePresentationApiClient();
    return await presentationApiClient.DownloadMedia2Async(
      hash: hash,
      on_Behalf_Of: string.Empty,
      versionId: versionId,
      cancellationToken: cancellationToken);
  }

  #endregion
}
