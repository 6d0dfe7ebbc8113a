/*
 * Shows a modal progress window while a project loads, and routes the gate's progress and
 * error-reaction events to a fresh view model for as long as the window is open. The caller's
 * callback runs once the window has first rendered, and both handlers are detached when the window
 * closes. The method blocks until the dialog is dismissed, then returns ProjectLoadResult.Success.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using WPFCamtasia.UI;
using WPFCamtasia.ViewModel;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Extensions;

namespace WPFCamtasia.Services
{
    public class DialogService : IDialogService
    {
        public ProjectLoadResult ShowProjectLoadDialog(IProjectGate projectGate, string filePath, Func<Task> dialogShownCallback)
        {
            var viewModel = new ProjectLoadProgressViewModel
            {
                FileName = filePath
            };

            projectGate.ProjectLoadProgress += viewModel.OnProjectLoadProgressChanged;
            projectGate.ProjectLoadErrorReaction += viewModel.OnProjectLoadErrorReaction;

            var projectLoadWindow = new ProjectLoadWindow
            {
                DataContext = viewModel,
                Owner = Application.Current.MainWindow
            };

            // ContentRendered fires after the window is first drawn, so the callback runs only
            // once the dialog is visible; the returned Task is not awaited here.
            projectLoadWindow.ContentRendered += (_, __) =>
            {
                projectLoadWindow.Activate();
                dialogShownCallback();
            };
            // Detaching here stops the gate from holding delegates to this view model after the
            // window is gone.
            projectLoadWindow.Closed += (_, __) =>
            {
                projectGate.ProjectLoadProgress -= viewModel.OnProjectLoadProgressChanged;
                projectGate.ProjectLoadErrorReaction -= viewModel.OnProjectLoadErrorReaction;
            };

            // ShowDialog blocks this thread until the window closes.
            projectLoadWindow.ShowDialog();

            return ProjectLoadResult.Success;
        }
    }
}
