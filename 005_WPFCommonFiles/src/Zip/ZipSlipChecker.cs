using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Zip
{
    /// <summary>
    /// Asks the engine's zip file inspector about each archive; an archive is safe to extract when
    /// none of its entries would leave the extraction folder.
    /// </summary>
    public class ZipSlipChecker : IZipSlipChecker
    {
        private readonly IZipFileInspector _zipFileInspector;

        public ZipSlipChecker(IZipFileInspector zipFileInspector)
        {
            _zipFileInspector = zipFileInspector ?? throw new ArgumentNullException(nameof(zipFileInspector));
        }

        public IEnumerable<string> ZipFilesContainingZipSlip(IEnumerable<string> zipFiles)
        {
            return zipFiles.Where(_zipFileInspector.HasZipSlip).ToList();
        }

        public bool ValidateZipSlipVulnerability(params string[] zipFiles)
        {
            return !ZipFilesContainingZipSlip(zipFiles).Any();
        }
    }
}
