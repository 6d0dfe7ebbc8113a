/*
 * Declares a contract that reads a package file path into a sequence of asset info records.
 */
using System.Collections.Generic;
using InteropDependencies.AssetLibrary;

namespace WPFCamtasia.Library.Library30Upgrading
{
    public interface ILibrary30InfoProvider
    {
        IEnumerable<Asset30Info> ReadLibPkgFile(string libPkgPath);
    }
}
