/*
 * Exports contents to a file name; the outcome arrives through a success or a failure event, and
 * both share one args type.
 */
using System.Collections.Generic;

namespace WPFCamtasia.Packaging
{
    public interface IPackageExporter
    {
        void Export(string fileName, IEnumerable<IPackageExportContent> contents);

        event System.EventHandler<PackageExportCompletedEventArgs> PackageExportSucceeded;
        event System.EventHandler<PackageExportCompletedEventArgs> PackageExportFailed;
    }
}
