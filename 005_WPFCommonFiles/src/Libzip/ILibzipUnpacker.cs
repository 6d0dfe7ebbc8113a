/*
 * Asynchronously unpacks the file at libzipPath into outputLocation and returns a string.
 */
using System.Threading.Tasks;

namespace WPFCommonFiles.Libzip
{
    public interface ILibzipUnpacker
    {
        Task<string> UnzipLibzipAsync(string libzipPath, string outputLocation);
    }
}
