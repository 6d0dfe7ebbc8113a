/*
 * Declares one parameterless call that returns nothing, which implementers supply to launch the
 * screen frame-rate learn-more URL.
 */
namespace WPFRecorderInteropTypes;

public interface IRecorderUrlLauncherGate
{
    void LaunchScreenFrameRateLearnMore();
}
