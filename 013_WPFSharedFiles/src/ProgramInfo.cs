using System;
using System.IO;

namespace WPFSharedFiles
{
    /// <summary>
    /// Where the program keeps the user's files, for callers that have no engine gate at hand.
    /// </summary>
    public static class ProgramInfo
    {
        /// <summary>
        /// The Camtasia folder in the user's documents (made when first asked for), where output
        /// such as batch productions and imported or reversed media goes by default.
        /// </summary>
        public static string GetCamtasiaDocumentsPath() => Directory.CreateDirectory(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Camtasia")).FullName;
    }
}
