/*
 * Declares a fixed 336-byte sequential value type whose only named member is one long.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 0x150)]
internal struct CRegInfo
{
    private long fnl;
}
