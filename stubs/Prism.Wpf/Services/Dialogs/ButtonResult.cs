// Stands in for Prism.Services.Dialogs.ButtonResult of the Prism.Wpf package.
namespace Prism.Services.Dialogs
{
    /// <summary>
    /// The button a dialog was closed with.
    /// </summary>
    public enum ButtonResult
    {
        OK = 1,
        Cancel = 2
    }
}
