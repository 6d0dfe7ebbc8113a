using System.Threading.Tasks;

namespace WPFCamtasia.Presets
{
    /// <summary>
    /// Writes the current user presets into a single cuz file.
    /// </summary>
    public interface IPresetExporter
    {
        /// <summary>
        /// ExportAsync defines an asynchronous API by which user
        /// presets are exported to a cuz file
        /// </summary>
        /// <param name="destination">the file name of the destination cuz file</param>
        Task ExportAsync(string destination);
    }
}
