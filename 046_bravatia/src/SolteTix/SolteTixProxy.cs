/*
 * Declares two sequential value types of 0x68 (104) bytes each; each names only its first eight
 * bytes, as one long.
 */
namespace SolteTix;

using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size=0x68)]
internal struct SOLVOFENBaseRegKey2
{
    private long fmq;
}


[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size=0x68)]
internal struct SolteTixKey2
{
    private long fnk;
}
