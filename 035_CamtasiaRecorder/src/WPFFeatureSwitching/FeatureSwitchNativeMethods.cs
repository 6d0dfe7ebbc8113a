/*
 * P/Invoke bindings into the native FeatureSwitch library. Strings go out as UTF-8 and bools as
 * one byte. Callers register an app name and features with defaults, then query them.
 * RegisterForUpdates hands native code a callback and returns a handle, which UnregisterForUpdates
 * takes back.
 */
using System.Runtime.InteropServices;

namespace WPFFeatureSwitching;

#pragma warning disable CA2101 // Specify marshaling for P/Invoke string arguments

internal static class FeatureSwitchNativeMethods
{
	private const string FeatureSwitchDll = "FeatureSwitch.dll";

	/// <summary>
	/// MarshalAs I1 on bool parameters and returns makes them a single byte, not the default
	/// four-byte Win32 BOOL.
	/// </summary>
	[DllImport(FeatureSwitchDll, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
	internal static extern void FeatureSwitch_RegisterApp([MarshalAs(UnmanagedType.LPUTF8Str)] string appName);

	[DllImport(FeatureSwitchDll, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
	internal static extern void FeatureSwitch_RegisterFeature
	(
		[MarshalAs(UnmanagedType.LPUTF8Str)] string featureName, [MarshalAs(UnmanagedType.I1)] bool defaultEnabled
	);

	[DllImport(FeatureSwitchDll, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true, CharSet = CharSet.Unicode)]
	[return: MarshalAs(UnmanagedType.I1)]
	internal static extern bool FeatureSwitch_IsFeatureEnabled([MarshalAs(UnmanagedType.LPUTF8Str)] string featureName);

	/// <summary>
	/// The delegate passed here must stay referenced for as long as native code may invoke it, or
	/// the garbage collector can reclaim it.
	/// </summary>
	[DllImport(FeatureSwitchDll, CallingConvention = CallingConvention.Cdecl)]
	internal static extern nint FeatureSwitch_RegisterForUpdates(FeatureSwitchesUpdatedCallback callback);

	[DllImport(FeatureSwitchDll, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void FeatureSwitch_UnregisterForUpdates(nint observerHandle);

	[DllImport(FeatureSwitchDll, CallingConvention = CallingConvention.Cdecl)]
	internal static extern void FeatureSwitch_Cleanup();

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate void FeatureSwitchesUpdatedCallback();
}
