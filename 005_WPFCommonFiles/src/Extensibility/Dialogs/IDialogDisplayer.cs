/*
 * Shows a reusable dialog, optionally over an owner Window, and returns a bool. It also shows
 * message boxes with a title, a message and a MessageBoxContentImage.
 */
using System.Windows;
using WPFCommonFiles.DataTypes;
using WPFSharedFiles.Dialogs;

// ReSharper disable CheckNamespace
namespace WPFCommonFiles.Extensibility.Dialogs
{
    public interface IDialogDisplayer
    {
        bool DisplayDialog(ReusableDialogContent content);
        bool DisplayDialog(ReusableDialogContent content, Window owner);
        void DisplayMessageBox(string dialogTitle, string message, MessageBoxContentImage messageBoxImage);
    }
}
