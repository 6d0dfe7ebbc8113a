/*
 * Holds the result of importing one named content item. Status stays Unknown until the import sets
 * it.
 */
using System.Diagnostics.CodeAnalysis;

namespace WPFCamtasia.Packaging
{
    [ExcludeFromCodeCoverage]
    public class PackageContentImportResult
    {
        public PackageImportStatus Status { get; set; } = PackageImportStatus.Unknown;

        public PackageContentImportResult(string contentName)
        {
            ContentName = contentName;
        }

        public string ContentName { get; }
    }
}
