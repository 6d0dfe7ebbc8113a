/*
 * Masks the divide-by-zero floating-point exception through the C runtime's _controlfp_s. It reads
 * the current control word, then writes it back with only the zero-divide mask bit added.
 */
using System.Runtime.InteropServices;

namespace WPFCommonFiles.FloatingPoint
{
    public class FloatingPointExceptionControl : IFloatingPointExceptionControl
    {
        private const uint _MCW_EM = 0x0008001F;
        private const uint _EM_ZERODIVIDE = 0x00000008;

        [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int _controlfp_s(out uint currentControl, uint newControl, uint mask);

        public void DisableZeroDivideException()
        {
            // A mask of 0 changes nothing, so this call only reads the control word and the other
            // bits are kept.
            _ = _controlfp_s(out uint currentControlValue, 0, 0);
            _ = _controlfp_s(out uint _, currentControlValue | _EM_ZERODIVIDE, _MCW_EM);
        }
    }
}
