/*
 * Keeps a feature manager field; Dispose calls the Dispose(bool) overload with true, then
 * suppresses finalization.
 */
using System;
using FeatureSwitching;
using WPFRecorderInteropTypes;

namespace WPFRecorderInterop;

public partial class RecorderAnalyticsGate : IRecorderAnalyticsGate, IDisposable
{
	private ICamtasiaFeatureManager _camtasiaFeatureManager;

	public RecorderAnalyticsGate()
	{
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}
