namespace WPFCommonFiles;

/// <summary>
/// Deletes a directory, clearing read-only flags first, and may ask the user to retry a delete
/// that fails.
/// </summary>
public interface ISafeIODelete
{
    /// <summary>
    /// True when the directory is gone afterwards.
    /// </summary>
    bool DeleteDirectory(string directory, bool recurse, bool showRetryDialog = true);
}
