using System.IO;
using Routines.Utils;

namespace Zoom.Import
{
    /// <summary>
    /// Gives unique file paths in one download directory, created when first needed.
    /// </summary>
    public class CreatedFilesAndDirectories : ICreatedFilesAndDirectories
    {
        private readonly string _directory;

        public CreatedFilesAndDirectories(string directory)
        {
            _directory = directory;
        }

        public string CreateUniqueFilePath(string fileNameNoPath)
        {
            Directory.CreateDirectory(_directory);
            return new UniqueNameCreator().CreateUniqueFilePath(_directory, fileNameNoPath);
        }
    }
}
