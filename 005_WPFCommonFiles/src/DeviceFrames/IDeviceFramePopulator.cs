/*
 * Contract for building the device frame list from a folder.
 */
using System.Collections.ObjectModel;

namespace WPFCommonFiles.DeviceFrames {
	public interface IDeviceFramePopulator {
		ObservableCollection<DeviceFrame> Populate(string deviceFrameFolder);
	}
}
