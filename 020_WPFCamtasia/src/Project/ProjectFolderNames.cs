namespace WPFCamtasia.Project
{
  /// <summary>
  /// Stores common sub folder names within a project folder.
  /// </summary>
  public static class ProjectFolderNames
  {
    /// <summary>
    /// The folder that stores the device frames used in this project.
    /// </summary>
    public const string DeviceFramesSubFolder = "DeviceFrames";
  }
}
