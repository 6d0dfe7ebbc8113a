using System.Collections.Generic;

namespace InteropDependencies.Production
{
    /// <summary>
    /// The engine's gate for preparing projects and media files for export, also for projects that
    /// are not open (batch export).
    /// </summary>
    public interface IExporterGate
    {
        /// <summary>
        /// Builds the JSON of a project that holds only the given media file.
        /// </summary>
        string GenerateMediaProject(string fileName);

        /// <summary>
        /// Global times (timeline units) of the timeline markers of the project file.
        /// </summary>
        List<long> GetMarkersGlobalTime(string projectFilePath);

        /// <summary>
        /// Checks whether the project file can be exported in a batch.
        /// </summary>
        BatchError ValidateFileForBatch(string projectFilePath);
    }
}
