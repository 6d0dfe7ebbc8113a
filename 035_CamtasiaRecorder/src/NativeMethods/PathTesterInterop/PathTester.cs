namespace CamtasiaRecorder.NativeMethods.PathTesterInterop
{
    /// <summary>
    /// Interface for accessing the unmanaged OneDrive detection code.
    /// Only the detection is used; no OneDrive path modification is done here.
    /// </summary>
    public class PathTester : IPathTester
    {
        /// <summary>
        /// The whole decision is made by native code; this method adds no checks of its own.
        /// </summary>
        public bool IsOneDrivePath(string path)
        {
            return PathTesterNativeMethods.PathTester_IsOneDrivePath(path);
        }
    }
}
