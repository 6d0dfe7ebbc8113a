/*
 * Parameterless void delegate type that InteropManager invokes whenever its callback runs.
 */
namespace FeatureSwitchInterop
{
    public delegate void FeatureSwitchUpdatedDelegate();
}
