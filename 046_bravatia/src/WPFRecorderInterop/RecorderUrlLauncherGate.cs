/*
 * Constructing the gate initializes the native URL launcher with the context that
 * NativeModule.GetUrlLauncherContext returns.
 */
using PelroRio;
using WPFRecorderInteropTypes;

namespace WPFRecorderInterop;

public partial class RecorderUrlLauncherGate : IRecorderUrlLauncherGate
{
	public unsafe RecorderUrlLauncherGate()
	{
		NativeModule.InitializeUrlLauncher(NativeModule.GetUrlLauncherContext());
	}
}
