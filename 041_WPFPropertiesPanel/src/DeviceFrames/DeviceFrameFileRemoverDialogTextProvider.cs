/*
 * Supplies the device-frame wording for the shared file remover dialog; each text is read from the
 * resource strings whenever it is requested.
 */
using WPFCommonFiles.Dialogs;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFrameFileRemoverDialogTextProvider : IFileRemoverDialogTextProvider
    {
        public string HeaderText => Resources.IDS_Remove_Device_Frames;

        public string ConfirmationDialogMessage => Resources.IDS_Remove_Device_Frames_Confirmation_Message;

        public string SelectToRemoveLabel => Resources.IDS_Select_Device_Frames_To_Be_Removed;

        public string FileInUseToolTip => Resources.IDS_ToolTip_Device_Frame_In_Use;

        public string WarningForDefault => Resources.IDS_Default_Device_Frames_Removed;
    }
}
