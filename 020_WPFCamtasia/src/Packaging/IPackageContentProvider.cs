/*
 * Supplies the package contents available for export and for import.
 */
using System.Collections.Generic;

namespace WPFCamtasia.Packaging
{
    public interface IPackageContentProvider
    {
        IEnumerable<IPackageExportContent> PackageExportContents { get; }
        IEnumerable<IPackageImportContent> PackageImportContents { get; }
    }
}
