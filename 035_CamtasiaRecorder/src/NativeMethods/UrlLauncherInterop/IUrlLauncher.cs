/*
 * Declares a service that opens a screen frame-rate help target.
 */
using System.Runtime.CompilerServices;

namespace CamtasiaRecorder.NativeMethods.UrlLauncherInterop
{
    public interface IUrlLauncher
    {
        void LaunchScreenFrameRateLearnMore();
    }
}
