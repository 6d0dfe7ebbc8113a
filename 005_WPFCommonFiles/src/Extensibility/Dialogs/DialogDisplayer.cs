/*
 * Implements IDialogDisplayer by forwarding to ReusableDialog.ShowModal, with or without an owner
 * window, and returns its result.
 */
using NeverTranslateNS;
using System.Windows;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Extensibility.Dialogs
{
    public class DialogDisplayer : IDialogDisplayer
    {
        public bool DisplayDialog(ReusableDialogContent content)
        {
            return ReusableDialog.ShowModal(content);
        }

        public bool DisplayDialog(ReusableDialogContent content, System.Windows.Window owner)
        {
            return ReusableDialog.ShowModal(content, owner);
        }

        /// <summary>
        /// Wraps the title, text and image in a MessageBoxContent and shows it modally. The result
        /// of ShowModal is discarded here.
        /// </summary>
        public void DisplayMessageBox(string dialogTitle, string message, MessageBoxContentImage messageBoxImage)
        {
            ReusableDialog.ShowModal(new MessageBoxContent(dialogTitle, message, messageBoxImage));
        }
    }
}
