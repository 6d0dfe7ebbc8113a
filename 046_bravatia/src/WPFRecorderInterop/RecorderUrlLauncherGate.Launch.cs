using PelroRio;

namespace WPFRecorderInterop;

/// <summary>
/// Opens the recorder's help targets through the native launcher.
/// </summary>
public partial class RecorderUrlLauncherGate
{
	public void LaunchScreenFrameRateLearnMore()
	{
		NativeModule.LaunchScreenFrameRateLearnMore();
	}
}
