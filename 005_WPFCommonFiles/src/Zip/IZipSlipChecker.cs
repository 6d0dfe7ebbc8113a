/*
 * Returns the zip paths that contain zip-slip entries, and validates any number of zip files in
 * one call.
 */
using System.Collections.Generic;

namespace WPFCommonFiles.Zip
{
    public interface IZipSlipChecker
    {
        IEnumerable<string> ZipFilesContainingZipSlip(IEnumerable<string> zipFiles);
        bool ValidateZipSlipVulnerability(params string[] zipFiles);
    }
}
