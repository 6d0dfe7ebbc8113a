/*
 * Opens a project or template file while a progress dialog is shown, and raises an event before
 * and after the load. LoadFromFile rejects an empty path, raises LoadStarted, then gives the
 * dialog service the editor's project gate, the path, a display name and a callback. That callback
 * opens the project, waits for the application to go idle, and then marks WPF rendering Ready. If
 * the callback throws, it reports a LoadCancelled reaction to the dialog's view model instead of
 * letting the exception escape. LoadComplete is raised once the dialog call returns, and then the
 * dialog's result is handed back.
 */
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Project;
using InteropDependencies.Render;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using System;
using System.Threading.Tasks;
using System.Windows;
using WPFCamtasia.Services;
using WPFSharedFiles.Services;


namespace WPFCamtasia.Project
{
    public class ProjectLoadCoordinator
    {
        private readonly IEditorInterop _editorInterop;
        private readonly IProgressDialogService _progressDialogService;
        private readonly IDispatcherService _dispatcherService;

        public event EventHandler LoadStarted;

        public event EventHandler LoadComplete;

        /// <summary>
        /// Builds its own dialog and dispatcher services; the other constructor lets callers supply
        /// them.
        /// </summary>
        public ProjectLoadCoordinator(IEditorInterop editorInterop) : this(editorInterop, new ProgressDialogService(), new DispatcherService())
        { }

        public ProjectLoadCoordinator(IEditorInterop editorInterop, IProgressDialogService progressDialogService, IDispatcherService dispatcherService)
        {
            _editorInterop = editorInterop;
            _progressDialogService = progressDialogService;
            _dispatcherService = dispatcherService;
        }

        protected virtual void OnLoadStarted(object sender, EventArgs e)
        {
            LoadStarted?.Invoke(sender, e);
        }

        protected virtual void OnLoadComplete(object sender, EventArgs e)
        {
            LoadComplete?.Invoke(sender,e);
        }

        /// <summary>Open a project or template file, return a <see cref="ProjectLoadResult"/> for success or failure</summary>
        public ProjectLoadResult LoadFromFile(string filePath, string displayName)
        {
            // A null or empty path returns CouldNotStart before either event is raised, so
            // listeners see neither LoadStarted nor LoadComplete.
            if (string.IsNullOrEmpty(filePath))
            {
                return ProjectLoadResult.CouldNotStart;
            }


            OnLoadStarted(this, EventArgs.Empty);

            // A null display name is passed on as an empty string.
            displayName = displayName ?? string.Empty;


            // The dialog service decides when to run the callback and supplies the view model it
            // is given.
            var result = _progressDialogService.ShowProjectLoadDialog(_editorInterop.GetProjectGate(),
                filePath, async vm => await OnDialogShownAsync(vm, filePath)
                , displayName
            );


            // This runs whatever result the dialog returns; it is skipped only if
            // ShowProjectLoadDialog itself throws.
            OnLoadComplete(this, EventArgs.Empty);
            return result;
        }

        private async Task OnDialogShownAsync(ProjectLoadProgressViewModel viewModel, string filePath)
        {
            try
            {
                _editorInterop.OpenProject(filePath);


                // Waiting for idle lets dispatcher work queued by the open run before rendering is
                // marked Ready.
                await _dispatcherService.WaitForApplicationIdleAsync();

                // Ready is set only after both the open and the idle wait succeed. A throw from
                // either skips this line.
                _editorInterop.SetWPFRenderingState(WPFRenderingState.Ready);
            }
            catch (Exception)
            {
                // Any exception from the open or the idle wait is swallowed here and turned into a
                // LoadCancelled reaction on the view model.
                viewModel.OnProjectLoadErrorReaction(this, new ProjectLoadErrorReactionEventArgs(ProjectLoadingErrorReactionType.LoadCancelled));
            }
        }
    }
}
