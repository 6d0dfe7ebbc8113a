namespace WPFCamtasia.Project
{
  /// <summary>
  /// Used to unzip a .vpox file.
  /// </summary>
  public interface IProjectUnzipRunner
  {
    /// <summary>
    /// Unzips a packaged Camtasia project to destinationFolder.
    /// </summary>
    /// <param name="sourceFilePath">Project to be unzipped.</param>
    /// <param name="destinationFolder">The location that the product will be unzipped to.</param>
    /// <returns>True if the project was unzipped successfully.</returns>
    bool UnzipProject(string sourceFilePath, string destinationFolder);
  }
}
