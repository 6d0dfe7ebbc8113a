/*
 * Carries the outcome of a package import: lists of per-item results grouped by string key, plus
 * the package file name. Both are stored as given, with no null checks.
 */
using System;
using System.Collections.Generic;

namespace WPFCamtasia.Packaging
{
    public class ImportFinishedEventArgs : EventArgs
    {
        public ImportFinishedEventArgs(Dictionary<string, List<PackageContentImportResult>> importResults, string fileName)
        {
            ImportResults = importResults;
            FileName = fileName;
        }

        public Dictionary<string, List<PackageContentImportResult>> ImportResults { get; }

        public string FileName { get; }
    }
}
