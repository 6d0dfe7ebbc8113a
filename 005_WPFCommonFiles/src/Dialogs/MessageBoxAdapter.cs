/*
 * Wraps the static MessageBox.Show behind IMessageBox so callers can substitute it.
 */
using System.Windows;

namespace WPFCommonFiles.Dialogs;

public class MessageBoxAdapter : IMessageBox
{
    public MessageBoxResult Show(string text, string caption, MessageBoxButton buttons, MessageBoxImage icon)
    {
        return MessageBox.Show(text, caption, buttons, icon);
    }
}
