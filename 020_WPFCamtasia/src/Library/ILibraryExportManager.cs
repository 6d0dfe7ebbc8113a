/*
 * Exports assets from a list of names, or exports a library to a destination through a Task that
 * reports progress as a double.
 */
using System;
using System.Threading.Tasks;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public interface ILibraryExportManager
    {
        void ExportAssets(System.Collections.Generic.List<string> assetItemNames);

        Task ExportLibraryAsync(AssetViewModel library, string destination, IProgress<double> progress);
    }
}
