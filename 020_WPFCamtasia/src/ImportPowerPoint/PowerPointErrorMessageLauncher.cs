/*
 * Formats the message with string.Format and the given args, then shows it as a modal error box; a
 * placeholder without a matching arg throws FormatException.
 */
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.ImportPowerPoint
{
    public class PowerPointErrorMessageLauncher: IPowerPointErrorMessageLauncher
    {
        public void ShowErrorMessageBox(string message, params object[] args)
        {
            ReusableDialog.ShowModal(new MessageBoxContent(string.Format(message, args), MessageBoxContentImage.Error));
        }
    }
}
