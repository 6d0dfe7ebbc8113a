/*
 * Drives a reusable dialog that deletes device frame files. The constructor copies each supplied
 * DeviceFrameViewModel into a RemovableDeviceFrame row. The primary button is enabled only while
 * at least one row is selected. Clicking it asks for confirmation, deletes the selected rows'
 * files through IFile and then runs the base primary-button handling.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using SystemInterface.IO;
using WPFCommonFiles.ViewModel;
using WPFSharedFiles.Dialogs;
using WPFCommonViewModel.Command;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class RemoveDeviceFrameViewModel : ReusableDialogViewModel
    {
        private readonly IFile _file;
        private readonly IDeviceFrameDialogDisplayer _deviceFrameDialogDisplayer;
        private ObservableCollection<RemovableDeviceFrame> _removableDeviceFrames = new ObservableCollection<RemovableDeviceFrame>();
        public ObservableCollection<RemovableDeviceFrame> RemovableDeviceFrames
        {
            get { return _removableDeviceFrames; }
            set { SetProperty(ref _removableDeviceFrames, value); }
        }

        public ICommand RemoveDeviceFramesCommand { get; set; }

        public RemoveDeviceFrameViewModel(IFile file, IDeviceFrameDialogDisplayer deviceFrameDialogDisplayer, IEnumerable<DeviceFrameViewModel> deviceFrames)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _deviceFrameDialogDisplayer = deviceFrameDialogDisplayer ?? throw new ArgumentNullException(nameof(deviceFrameDialogDisplayer));

            HeaderText = Resources.IDS_Remove_Device_Frames;
            PrimaryButtonText = Resources.IDS_Remove;
            SecondaryButtonText = Resources.IDS_Cancel;

            BuildRemovableDeviceFrames(deviceFrames);
        }

        protected override bool PrimaryButtonCanClick()
        {
            return RemovableDeviceFrames.Any(rdf => rdf.IsSelected);
        }

        protected override void PrimaryButtonHandler()
        {
            // If the confirmation is declined, nothing is deleted and the base handler is not
            // called.
            if (_deviceFrameDialogDisplayer.ShowRemoveDeviceFrameConfirmationDialog())
            {
                // This query is lazy, so it reads the IsSelected flags while the loop below runs.
                var framesToBeRemoved = RemovableDeviceFrames.Where(rdf => rdf.IsSelected);

                foreach (RemovableDeviceFrame framesToBeRemove in framesToBeRemoved)
                {
                    // Deletes by FullPath, which holds the DeviceFrameViewModel.Source value
                    // copied at construction.
                    _file.Delete(framesToBeRemove.FullPath);
                }

                // Runs only after every selected file's Delete call returns; an exception from
                // Delete skips it.
                base.PrimaryButtonHandler();
            }
        }

        private void BuildRemovableDeviceFrames(IEnumerable<DeviceFrameViewModel> deviceFrames)
        {
            foreach (var item in deviceFrames)
            {
                RemovableDeviceFrames.Add(new RemovableDeviceFrame(item.Name, item.Source, item.IsRemovable));
            }
        }
    }
}
