using System.Windows.Input;

namespace ObsaDex.ExtensibilityFramework.Camtasia
{
    /// <summary>
    /// A menu item a feature adds to a host menu: its header text and the command it runs.
    /// </summary>
    public interface IExtensionMenuItemModule : IFeatureModule
    {
        string Text { get; }

        ICommand Command { get; }
    }
}
