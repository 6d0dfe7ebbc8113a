/*
 * Copies the files of one directory into another through injected directory and file abstractions.
 * When asked, it repeats the copy for each subdirectory by calling itself recursively.
 */
using System;
using System.IO;
using System.Linq;
using SystemInterface.IO;

namespace SharedManagedTypes.IOHelpers
{
    public class DirectoryCopier : IDirectoryCopier
    {
        private readonly IDirectory _directory;
        private readonly IFile _file;

        public DirectoryCopier(IDirectory directory,
                               IFile file)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        public void CopyDirectory(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Creates the destination first so the file copies below have a target; each recursive
            // call does the same for its own subdirectory.
            _directory.CreateDirectory(destDirName);

            foreach (var file in _directory.GetFiles(sourceDirName))
            {
                _file.Copy(file, Path.Combine(destDirName, Path.GetFileName(file)));
            }

            if (copySubDirs)
            {
                // Keeps only the last name segment of each subdirectory, so it can be joined under
                // both the source root and the destination root.
                var dirs = _directory.GetDirectories(sourceDirName).Select(x => Path.GetFileName(x)).ToArray();

                foreach (var dir in dirs)
                {
                    var destSubDirName = Path.Combine(destDirName, dir);
                    CopyDirectory(Path.Combine(sourceDirName, dir), destSubDirName, copySubDirs);
                }
            }
        }
    }
}
