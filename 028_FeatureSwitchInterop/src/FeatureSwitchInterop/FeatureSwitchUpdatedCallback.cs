/*
 * Parameterless void callback type; InteropManager keeps one reachable through a GCHandle.
 */
namespace FeatureSwitchInterop
{
    public delegate void FeatureSwitchUpdatedCallback();
}
