/*
 * Imports a preset file asynchronously, using the given conflict resolver and reporting progress
 * as a double, and yields a bool.
 */
using System;
using System.Threading.Tasks;


namespace WPFCommonFiles.Exporter.Presets
{
    public interface IExporterPresetImporter
    {
        Task<bool> ImportAsync(string filepath, WPFCommonFiles.CustomControls.IImportConflictResolver importConflictResolver, IProgress<double> progress);
    }
}
