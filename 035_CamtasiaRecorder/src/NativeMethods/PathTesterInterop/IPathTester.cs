namespace CamtasiaRecorder.NativeMethods.PathTesterInterop
{
    /// <summary>
    /// Tells whether a folder lies in OneDrive-synced storage.
    /// </summary>
    public interface IPathTester
    {
        bool IsOneDrivePath(string path);
    }
}
