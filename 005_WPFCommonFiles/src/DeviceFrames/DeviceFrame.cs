/*
 * Device frame list entry with a display name, a source file and an apply command.
 */
namespace WPFCommonFiles.DeviceFrames {
	using System.Windows.Input;

	public class DeviceFrame {
		public string Name { get; set; }
		public string Source { get; set; }
		public ICommand SetDeviceFrameCommand { get; set; }
	}
}
