// Stands in for the native module of the recorder's native library that opens the product's help
// targets. The targets are the native library's own, so the stand-in opens none.
namespace PelroRio
{
    public static unsafe class NativeModule
    {
        public static void* GetUrlLauncherContext()
        {
            return null;
        }

        public static void InitializeUrlLauncher(void* context)
        {
        }

        public static void LaunchScreenFrameRateLearnMore()
        {
        }
    }
}
