// Stands in for Prism.Services.Dialogs.IDialogAware of the Prism.Wpf package.
using System;

namespace Prism.Services.Dialogs
{
    /// <summary>
    /// A view model shown as a dialog: it gives the title, is told when the dialog opens and
    /// closes, and asks to close by raising RequestClose.
    /// </summary>
    public interface IDialogAware
    {
        string Title { get; }

        event Action<IDialogResult> RequestClose;

        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);
    }
}
