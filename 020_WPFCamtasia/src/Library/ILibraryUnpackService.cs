/*
 * Unzips one library under a parent asset with progress and returns names, and unzips libraries on
 * startup for a culture.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public interface ILibraryUnpackService
    {
        Task<IEnumerable<string>> UnzipLibraryAsync(AssetViewModel parentAssetViewModel, string libraryPath, IProgress<double> progress);
        Task UnzipLibrariesOnStartupAsync(string currentCultureCode);
    }
}
