/*
 * A 16-byte sequential-layout value type whose one static method passes two pointers to it on to
 * Module1.sg.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CSMediaLib
{
    /// <summary>
    /// Size = 16 reserves 16 bytes, although only one 8-byte field is declared.
    /// </summary>
    [StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
    [NativeCppClass()]
    internal struct RationalTime
    {
        private long value;

        [SpecialName]
        public static unsafe void un(RationalTime* A_0, RationalTime* A_1)
        {
            // Both pointers are forwarded unchanged.
            Module1.sg(A_0, A_1);
        }
    }
}
