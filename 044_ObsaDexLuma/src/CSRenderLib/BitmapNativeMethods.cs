/*
 * Declares one Cdecl import from CSRenderLib.dll that takes a GDI+ bitmap handle and returns a
 * native HBITMAP handle.
 */
using System.Runtime.InteropServices;

namespace ObsaDex.Luma.CSRenderLib;

internal static class BitmapNativeMethods
{
    // Native Bitmap Methods
    [DllImport("CSRenderLib.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern nint CSRenderLib_CreateHBitmapFromGdiplusBitmap(nint bitmapHandle);
}
