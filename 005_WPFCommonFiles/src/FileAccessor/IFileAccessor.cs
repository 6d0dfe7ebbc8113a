using System.Linq;

namespace WPFCommonFiles.FileAccessor
{
    public interface IFileAccessor<T>
    {
        /// <summary>
        /// Read the data from a file at the given location. If an invalid version is found, an exception will be thrown.
        /// </summary>
        T Read(string filePath, System.Version validVersion);

        /// <summary>
        /// Write the data to a file at the given location.
        /// </summary>
        void Write(T data, string filePath);

        /// <summary>
        /// Read the version of the file at the given location.
        /// </summary>
        System.Version FileVersion(string filePath);
    }
}
