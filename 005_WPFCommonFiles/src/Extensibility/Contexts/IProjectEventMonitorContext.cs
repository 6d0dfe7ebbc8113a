using System;
using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility.Contexts
{
    /// <summary>
    /// Tells features when the editor's current project changes (a project is created or opened).
    /// </summary>
    public interface IProjectEventMonitorContext : IAppContext
    {
        event Action OnProjectChanged;
    }
}
