namespace WPFCamtasia
{
  /// <summary>
  /// Interface for creating a link to a file.
  /// </summary>
  public interface IHardLink
  {
    /// <summary>
    /// Create a hard link
    /// </summary>
    /// <param name="linkPath">The full path to the new hard link file</param>
    /// <param name="targetPath">The full path to the existing file to link to</param>
    /// <returns>true if successful</returns>
    bool CreateHardLink(string linkPath, string targetPath);
  }
}
