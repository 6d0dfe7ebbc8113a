/*
 * Hands out the program-info gate and the native-config gate through one accessor.
 */
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Registry;

namespace WPFCommonFiles.Interfaces
{
    public interface IGateAccessor
    {
        IProgramInfoGate GetProgramInfoGate();

        INativeConfigGate GetNativeConfigGate();
    }
}
