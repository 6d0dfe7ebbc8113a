using System.Collections.ObjectModel;

namespace WPFCamtasia.Interfaces
{
    /// <summary>
    /// Project actions exposed to extensions: create, open by dialog or path, and list recent
    /// projects.
    /// </summary>
    public interface IProjectManipulator
    {
        void NewProject();
        bool OpenProject();

        /// <summary>
        /// Opens the specified Camtasia project
        /// </summary>
        /// <param name="path">
        /// Must be a valid path that ends in ".camproj" for Camtasia v9 or higher projects 
        /// and ".camrec" or ".sap" for legacy Camtasia projects
        /// </param>
        void OpenProject(string path);

        /// <summary>
        /// The recent projects list
        /// </summary>
        ObservableCollection<string> GetRecentProjects();
    }
}
