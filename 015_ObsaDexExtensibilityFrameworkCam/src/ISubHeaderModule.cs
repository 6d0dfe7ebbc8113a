using System.Windows;

namespace ObsaDex.ExtensibilityFramework.Camtasia
{
    /// <summary>
    /// A module whose element is shown in the sub-header, the row under the main window's header.
    /// </summary>
    public interface ISubHeaderModule : IFeatureModule
    {
        FrameworkElement GetFrameworkElement();
    }
}
