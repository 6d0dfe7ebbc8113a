// Stands in for Prism.Services.Dialogs.IDialogParameters of the Prism.Wpf package.
namespace Prism.Services.Dialogs
{
    /// <summary>
    /// Named values passed to or returned from a dialog.
    /// </summary>
    public interface IDialogParameters
    {
        /// <summary>
        /// Returns the value stored under the key, or default when there is none.
        /// </summary>
        T GetValue<T>(string key);
    }
}
