namespace SharedManagedTypes.IOHelpers
{
    /// <summary>
    /// Copies a folder's files to another folder, and optionally its whole subfolder tree.
    /// </summary>
    public interface IDirectoryCopier
    {
        void CopyDirectory(string sourceDirName, string destDirName, bool copySubDirs);
    }
}
