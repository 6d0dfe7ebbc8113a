// Stands in for Prism.Services.Dialogs.IDialogResult of the Prism.Wpf package.
namespace Prism.Services.Dialogs
{
    /// <summary>
    /// What a dialog hands back when it closes.
    /// </summary>
    public interface IDialogResult
    {
        ButtonResult Result { get; }

        IDialogParameters Parameters { get; }
    }
}
