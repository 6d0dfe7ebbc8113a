using System.Threading.Tasks;
using WPFCommonFiles.Interfaces;

namespace WPFCamtasia.Services
{
    /// <summary>
    /// Shows the dialog that loads a project and returns the result of that load.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Shows a project load dialog
        /// </summary>
        /// <param name="projectGate">Interface used to open project</param>
        /// <param name="filePath">The filepath of the project to be opened</param>
        /// <param name="dialogShownCallback">Called after the dialog is shown.</param>
        ProjectLoadResult ShowProjectLoadDialog(IProjectGate projectGate, string filePath, System.Func<Task> dialogShownCallback);
    }
}
