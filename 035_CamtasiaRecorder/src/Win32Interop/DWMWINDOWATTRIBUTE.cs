/*
 * Matches the DWM window attribute ids, starting at 1 and counting up implicitly, so
 * ExtendedFrameBounds is 9 and Cloak is 13.
 */
namespace CamtasiaRecorder.Win32Interop
{
    internal enum DWMWINDOWATTRIBUTE : uint
    {
        NCRenderingEnabled = 1,
        NCRenderingPolicy,
        TransitionsForceDisabled,
        AllowNCPaint,
        CaptionButtonBounds,
        NonClientRtlLayout,
        ForceIconicRepresentation,
        Flip3DPolicy,
        ExtendedFrameBounds,
        HasIconicBitmap,
        DisallowPeek,
        ExcludedFromPeek,
        Cloak,
        Cloaked,
        FreezeRepresentation
    }
}
