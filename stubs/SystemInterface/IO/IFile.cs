// Stands in for SystemInterface.IO.IFile of the SystemWrapper package (assembly SystemInterface).
using System.IO;
using System.Text;

namespace SystemInterface.IO
{
    /// <summary>
    /// The static members of System.IO.File.
    /// </summary>
    public interface IFile
    {
        /// <summary>
        /// Declares only part of the library interface; AppendAllText and other File members are
        /// absent.
        /// </summary>
        void Copy(string sourceFileName, string destFileName);

        void Copy(string sourceFileName, string destFileName, bool overwrite);

        IStream Create(string path);

        void Delete(string path);

        bool Exists(string path);

        void Move(string sourceFileName, string destFileName);

        IStream Open(string path, FileMode mode);

        IStream Open(string path, FileMode mode, FileAccess access, FileShare share);

        string ReadAllText(string path);

        string ReadAllText(string path, Encoding encoding);

        void SetAttributes(string path, FileAttributes fileAttributes);

        void WriteAllText(string path, string contents);

        void WriteAllText(string path, string contents, Encoding encoding);
    }
}
