/*
 * Managed copy of the Win32 WINDOWPLACEMENT struct; field order must match the native layout used
 * in marshalling.
 */
namespace WPFCommonFiles.WindowPlacement
{
    public struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public int showCmd;
        public POINT minPosition;
        public POINT maxPosition;
        public RECT normalPosition;
    }
}
