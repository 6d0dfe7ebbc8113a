using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using ObsaDex.WinForms;

namespace Selection.UI;

internal static class Direct3DSoftwareRenderingDetector
{
#region Private Data Members

	// http://msdn.microsoft.com/en-us/library/windows/desktop/bb174313(v=vs.85).aspx
	static readonly uint D3DADAPTER_DEFAULT = 0;

	// http://msdn.microsoft.com/en-us/library/windows/desktop/bb172589(v=vs.85).aspx
	static readonly int SdkVersion = 32;

	[DllImport("d3d9.dll", EntryPoint = "Direct3DCreate9")]
	[return: MarshalAs(UnmanagedType.Interface)]
	static extern IDirect3D9 Direct3DCreate9(int sdkVersion);

#endregion

#region Public Methods

	/// <summary>
	/// Determines if the system is reporting an incapable graphics card that we will get better performance with Software Rendering.
	/// </summary>
	/// <returns>True if we can't support super high resolution screens using Hardware Rendering.</returns>
	public static bool IsSoftwareRenderingBetterThanHardwareRendering()
	{
		// Any failure, including d3d9 being unavailable, reports false so the caller keeps
		// hardware rendering.
		try
		{
			var screenBounds     = ScreenHelper.GetScreenBounds();
			// The union of all screen bounds gives the whole virtual desktop, e.g. two 3840 wide
			// screens side by side give 7680.
			var desktopSize      = screenBounds.Aggregate(Rect.Union).Size;
			var direct3DInstance = Direct3DCreate9(SdkVersion);

			var deviceCaps = new D3DCAPS9();
			direct3DInstance.GetDeviceCaps(D3DADAPTER_DEFAULT, D3DDEVTYPE.D3DDEVTYPE_HAL, ref deviceCaps);

			var adapterCount = direct3DInstance.GetAdapterCount();
			// The COM object is released before comparing; if GetDeviceCaps throws, this line is
			// skipped and the catch returns false.
			Marshal.ReleaseComObject(direct3DInstance);

			// True when the desktop is wider or taller than the largest texture the default
			// adapter reports.
			return desktopSize.Width > deviceCaps.MaxTextureWidth ||
				   desktopSize.Height > deviceCaps.MaxTextureHeight;
		}
		catch (Exception)
		{
			return false;
		}
	}

#endregion
}
