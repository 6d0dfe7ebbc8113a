/*
 * Loads a project file and reports whether it succeeded. If the configuration asks for modal
 * loading, a new ProjectLoadCoordinator does the load. Otherwise the editor interop opens the file
 * directly. The editing-state signaller is flagged as loading for the whole call, on either path.
 */
using System;
using System.Windows;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EditingState;

namespace WPFCamtasia.Project
{
    public class ProjectLoadService : IProjectLoadService
    {
        private readonly IEditorConfig _config;
        private readonly IEditorInterop _editorInterop;
        private readonly IEditingStateSignaller _editingStateSignaller;

        public ProjectLoadService(IEditorConfig config, IEditorInterop editorInterop, IEditingStateSignaller editingStateSignaller)
        {
            // Each dependency is checked up front, so a null argument fails at construction rather
            // than during a load.
            _config = config ?? throw new ArgumentNullException(nameof(config));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
        }

        public bool LoadProject(string fileName, string displayName)
        {
            // Set before choosing a path and cleared in the outer finally, so the flag is reset
            // even if loading throws.
            _editingStateSignaller.IsProjectLoading = true;
            try
            {
                if (_config.GeneralConfig.LoadProjectsModally)
                {
                    var coordinator = new ProjectLoadCoordinator(_editorInterop);
                    // This adds whatever handlers are subscribed to this service's events at this
                    // moment as handlers of the coordinator's events. If none are subscribed,
                    // nothing is added. The finally block removes the same delegates.
                    coordinator.LoadStarted += ProjectLoadStarted;
                    coordinator.LoadComplete += ProjectLoadComplete;
                    try
                    {
                        // Only ProjectLoadResult.Success counts as true; every other result
                        // returns false.
                        return coordinator.LoadFromFile(fileName, displayName) == ProjectLoadResult.Success;
                    }
                    finally
                    {
                        coordinator.LoadStarted -= ProjectLoadStarted;
                        coordinator.LoadComplete -= ProjectLoadComplete;
                    }
                }

                // On the non-modal path, the service's events are not involved; the interop result
                // is returned as is.
                return _editorInterop.OpenProject(fileName);
            }
            finally
            {
                _editingStateSignaller.IsProjectLoading = false;
            }
        }

        public event EventHandler ProjectLoadStarted;
        public event EventHandler ProjectLoadComplete;
    }
}
