/*
 * A bindable entry for one device frame. DeviceFramesViewModel looks entries up by Name, or by the
 * file-name part of Source, and sends both to the panel when an entry is selected.
 */
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.DeviceFrames
{
    public class DeviceFrameViewModel : ViewModelBase
    {
        private string _name;
        private string _source;
        private ICommand _setDeviceFrameCommand;
        private bool _isDefaultDeviceFrame;
        private bool _isRemovable;

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public string Source
        {
            get { return _source; }
            set { SetProperty(ref _source, value); }
        }

        /// <summary>
        /// DeviceFramesViewModel assigns the same shared command to every entry; that command takes
        /// a frame name as its parameter.
        /// </summary>
        public ICommand SetDeviceFrameCommand
        {
            get { return _setDeviceFrameCommand; }
            set { SetProperty(ref _setDeviceFrameCommand, value); }
        }

        public bool IsDefaultDeviceFrame
        {
            get { return _isDefaultDeviceFrame; }
            set { SetProperty(ref _isDefaultDeviceFrame, value); }
        }

        /// <summary>
        /// Recomputed just before the remove dialog opens: false when this frame's file name is
        /// among the frames used on the timeline.
        /// </summary>
        public bool IsRemovable
        {
            get { return _isRemovable; }
            set { SetProperty(ref _isRemovable, value); }
        }
    }
}
