using WPFCommonFiles;

namespace WPFCamtasia.Project
{
    /// <summary>
    /// IProjectSaver defines an interface that provides unit-testable
    /// entry points for the behavior provided by the ProjectSaver
    /// class.
    /// </summary>
    public interface IProjectSaver
    {
        /// <summary>
        /// Saves a project as a .tscproject template file in preparation for
        /// combining it with an XML manifest to create a .cptz project
        /// template bundle when a user chooses "Save Current Project as
        /// Template."
        /// </summary>
        /// <param name="templateName">The display name of the template being saved.</param>
        void SaveProjectAsTemplate(string templateName);
    }
}
