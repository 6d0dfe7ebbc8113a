/*
 * Shows a progress dialog for a project load and returns a ProjectLoadResult.
 */
using System;
using System.Threading.Tasks;
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;
using WPFCamtasia.Project;

namespace WPFCamtasia.Services
{
    public interface IProgressDialogService
    {
        /// <summary>
        /// The callback gets the dialog's ProjectLoadProgressViewModel and returns a Task; the
        /// gate, path and display name describe the load.
        /// </summary>
        ProjectLoadResult ShowProjectLoadDialog(
            IProjectGate projectGate,
            string filePath,
            Func<ProjectLoadProgressViewModel, Task> dialogShownCallback,
            string displayName);
    }
}
