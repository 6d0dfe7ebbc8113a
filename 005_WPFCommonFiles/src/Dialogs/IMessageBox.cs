/*
 * Puts the WPF message box call behind one Show method that returns the MessageBoxResult.
 */
using System.Windows;

// ReSharper disable CheckNamespace

namespace WPFCommonFiles.Dialogs
{
    public interface IMessageBox
    {
        MessageBoxResult Show(string text, string caption, MessageBoxButton buttons, MessageBoxImage icon);
    }
}
