using System;
using System.Threading.Tasks;
using WPFCommonFiles.CustomControls;

namespace WPFCamtasia.Presets
{
    /// <summary>
    /// IPresetImporter defines an API for importing user presets and/or template
    /// catalogs into the editor
    /// </summary>
    public interface IPresetImporter
    {
        /// <summary>
        /// Unpacks and imports the presets from a given cuz file
        /// </summary>
        Task<bool> ImportAsync(string folder, IImportConflictResolver importConflictResolver, IProgress<double> progress);
    }
}
