using System;
using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility.Contexts
{
    /// <summary>
    /// This interface allows us to interact with editor lifecycle, without needing a reference of Presentation.Presentations
    /// </summary>
    public interface IEditorLifeCycleAppContext : IAppContext
    {
        /// <summary>
        /// Raised once the timeline exists, so plugins can attach to it.
        /// </summary>
        event EventHandler TimelineCreated;
    }
}
