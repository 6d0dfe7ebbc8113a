using System;

namespace CamtasiaRecorder.FileManager
{
    /// <summary>
    /// Where programs are installed on this machine.
    /// </summary>
    internal static class ProgramInfo
    {
        public static string GetProgramFilesPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }
    }
}
