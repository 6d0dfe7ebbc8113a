namespace InteropDependencies.Project
{
    /// <summary>
    /// Gives the path of the open project file.
    /// </summary>
    public interface IProjectPathProvider
    {
        /// <summary>
        /// Full path of the project file; empty while the project was never saved.
        /// </summary>
        string GetProjectFilePath();
    }
}
