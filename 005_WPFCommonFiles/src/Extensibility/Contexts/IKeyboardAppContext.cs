using System.Windows.Input;
using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.Extensibility.Contexts
{
    /// <summary>
    /// This interface allow us to interact with keyboard input from plugins
    /// </summary>
    public interface IKeyboardAppContext : IAppContext
    {
        /// <summary>
        /// Returns the modifier keys that are held down at the moment of the call.
        /// </summary>
        ModifierKeys GetModifiers();
    }
}
