/*
 * Shows a modal dialog for removing device frames. Each DeviceFrameViewModel passed in is copied
 * into a RemovableFile with its name, source path and removability. That list goes to a
 * FileRemoverDialogViewModel together with the injected file abstraction and the device-frame
 * wording.
 */
using System;
using System.Collections.Generic;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Dialogs;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;
using SystemInterface.IO;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFrameDialogDisplayer : IDeviceFrameDialogDisplayer
    {
        public DeviceFrameDialogDisplayer(IFile file)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        public bool ShowRemoveDeviceFramesDialog(IEnumerable<DeviceFrameViewModel> deviceFrames)
        {
            var removableFiles = new List<RemovableFile>();
            // An empty sequence still opens the dialog, just with no files listed.
            foreach (var deviceFrame in deviceFrames)
            {
                removableFiles.Add(new RemovableFile(deviceFrame.Name, deviceFrame.Source, deviceFrame.IsRemovable));
            }

            return ReusableDialog.ShowModal(new FileRemoverDialog(new FileRemoverDialogViewModel(_file,
                    new ReusableDialogWrapper(), removableFiles, new DeviceFrameFileRemoverDialogTextProvider())),false);
        }

        private readonly IFile _file;
    }
}
