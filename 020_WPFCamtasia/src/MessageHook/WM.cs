// Contains enumerated Windows WM messages that can be selectively hooked
//  http://www.pinvoke.net/default.aspx/Enums/WM.html
// Not all WM messages are here, only the ones Camtasia has a use for.
namespace WPFCamtasia.MessageHook
{
    /// <summary>
    /// Only the message ids that are hooked appear here; the values are the Windows WM_ message
    /// numbers.
    /// </summary>
    public static class WM
    {
        public const int NULL                   = 0x0000;
        public const int SHOWWINDOW             = 0x0018;
        public const int NCHITTEST              = 0x0084;
        public const int INPUTLANGCHANGE        = 0x0051;
    }
}
