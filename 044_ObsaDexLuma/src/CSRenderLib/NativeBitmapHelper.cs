using System.Drawing;
using System.Runtime.InteropServices;

namespace ObsaDex.Luma.CSRenderLib;

/// <summary>
/// Turns a frame that the native renderer delivers as a GDI+ bitmap handle into a managed Bitmap
/// that the caller owns.
/// </summary>
internal static class NativeBitmapHelper
{
    /// <summary>
    /// Returns null when the handle is zero or the renderer can't make a GDI bitmap of it. The
    /// native frame stays the renderer's; only the copy is handed on.
    /// </summary>
    internal static System.Drawing.Bitmap? FromNativeBitmap(nint bitmapHandle)
    {
        if (bitmapHandle == IntPtr.Zero)
        {
            return null;
        }

        var hBitmap = BitmapNativeMethods.CSRenderLib_CreateHBitmapFromGdiplusBitmap(bitmapHandle);
        if (hBitmap == IntPtr.Zero)
        {
            return null;
        }

        try
        {
            // FromHbitmap copies the pixels, so the GDI bitmap can be deleted right after.
            return Image.FromHbitmap(hBitmap);
        }
        finally
        {
            DeleteObject(hBitmap);
        }
    }

    [DllImport("gdi32.dll")]
    [return: MarshalAs(UnmanagedType.Bool)]
    private static extern bool DeleteObject(nint hObject);
}
