using System;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Extensibility.Contexts
{
    /// <summary>
    /// Tells features when the editor's project changes: the engine reports each project opened,
    /// created or saved under a new name.
    /// </summary>
    public class ProjectEventMonitorContext : IProjectEventMonitorContext
    {
        public ProjectEventMonitorContext(IEditorInterop editorInterop)
        {
            if (editorInterop == null)
            {
                throw new ArgumentNullException(nameof(editorInterop));
            }
            editorInterop.ProjectFileNameChanged += (sender, e) => OnProjectChanged?.Invoke();
        }

        public event Action OnProjectChanged;
    }
}
