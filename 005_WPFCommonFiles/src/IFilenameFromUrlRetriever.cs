using System;
using System.Threading.Tasks;

namespace WPFCommonFiles
{
    /// <summary>
    /// Gets the file name that a download URL names.
    /// </summary>
    public interface IFilenameFromUrlRetriever
    {
        string GetFilenameFromUrl(Uri uri);

        Task<string> GetFilenameWithContentDispositionAsync(Uri uri);
    }
}
