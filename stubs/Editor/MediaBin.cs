// Stand-in for the native engine's media bin: it keeps the source files added to the project and
// reads nothing from them.
using System.Collections.Generic;
using System.IO;

namespace Editor
{
    public class MediaBin
    {
        public List<string> Sources { get; } = new List<string>();

        public bool IsReady => true;

        public void AddMediaToBin(string[] arrFileName) => Sources.AddRange(arrFileName);

        public bool IsFileInSourceBin(string fileName) => Sources.Contains(fileName);

        public bool CanAddSourceToProject(string filePath) => File.Exists(filePath);

        /// <summary>
        /// A step capture is a Snagit collection file.
        /// </summary>
        public bool IsSnagxMediaCollection(string filePath) => Path.GetExtension(filePath).ToLower() == ".snagx";
    }
}
