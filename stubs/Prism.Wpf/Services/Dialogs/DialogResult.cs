// Stands in for Prism.Services.Dialogs.DialogResult of the Prism.Wpf package.
namespace Prism.Services.Dialogs
{
    /// <summary>
    /// Unlike Prism's DialogResult, this stub has no parameterless constructor.
    /// </summary>
    public class DialogResult : IDialogResult
    {
        public DialogResult(ButtonResult result)
            : this(result, new DialogParameters())
        {
        }

        public DialogResult(ButtonResult result, IDialogParameters parameters)
        {
            Result = result;
            Parameters = parameters;
        }

        public ButtonResult Result { get; }

        public IDialogParameters Parameters { get; }
    }
}
