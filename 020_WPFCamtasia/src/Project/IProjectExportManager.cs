namespace WPFCamtasia.Project
{
    /// <summary>
    /// Runs project and template exports behind a progress bar that can be canceled.
    /// </summary>
    public interface IProjectExportManager
    {
        /// <summary>
        /// Exports a Camtasia project as a cptz. Clicking Cancel at the progress bar
        /// will interrupt the task and then zipping the working directory is skipped.
        /// </summary>
        /// <param name="filePath">The file path to the .cptz file to be exported.</param>
        /// <param name="includeAllMedia">Determines whether to export all media or just the media used in the project.</param>
        void ProgressExportProjectAsZip(string filePath, bool includeAllMedia);

        /// <summary>
        /// Exports a project as a .cptz with only the timeline layout saved.
        /// </summary>
        /// <remarks>
        /// Clicking the Cancel button on the progress bar will interrupt the
        /// operation and then zipping is skipped.
        /// </remarks>
        /// <param name="templateFolder">The name of the template folder.</param>
        /// <param name="destinationFilePath">The path to the cptz to be created.</param>
        void ProgressExportTemplate(string templateFolder, string destinationFilePath);
    }
}
