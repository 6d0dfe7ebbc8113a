/*
 * Shows a blocking project-load window whose view model is fed by the project gate's progress and
 * error-reaction events. The handlers are attached before the window opens and detached when it
 * closes, so the gate stops calling the view model afterwards. Once the window has rendered, it is
 * activated and the caller's callback receives the view model.
 */
using System.Threading.Tasks;
using System.Windows;
using InteropDependencies.Project;
using WPFCommonFiles.Interfaces;
using WPFCamtasia.Project;

namespace WPFCamtasia.Services
{
    public class ProgressDialogService : IProgressDialogService
    {
        public ProjectLoadResult ShowProjectLoadDialog(IProjectGate projectGate, string filePath, System.Func<ProjectLoadProgressViewModel, Task> dialogShownCallback, string displayName)
        {
            var vm = new ProjectLoadProgressViewModel
            {
                FileName = displayName,
            };
            projectGate.ProjectLoadProgress += vm.OnProjectLoadProgressChanged;
            projectGate.ProjectLoadErrorReaction += vm.OnProjectLoadErrorReaction;
            var window = new ProjectLoadWindow
            {
                DataContext = vm,
                Owner = Application.Current.MainWindow
            };
            window.ContentRendered += (_, __) =>
            {
                window.Activate();
                // The Task the callback returns is not awaited here; ShowDialog keeps blocking
                // until the window is closed.
                dialogShownCallback(vm);
            };
            window.Closed += (_, __) =>
            {
                projectGate.ProjectLoadProgress -= vm.OnProjectLoadProgressChanged;
                projectGate.ProjectLoadErrorReaction -= vm.OnProjectLoadErrorReaction;
            };

            window.ShowDialog();
            return ProjectLoadResult.Success;
        }
    }
}
