/*
 * Declares an opaque, empty 8-byte sequential struct that the runtime treats as a native C++
 * class.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace FeatureSwitch
{
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass]
    internal struct IFeatureSwitchesUpdated
    {
    }
}
