/*
 * Declares a public delegate type for callbacks that take no arguments and return nothing.
 */
namespace FeatureSwitchInterop
{
    public delegate void FeatureSwitchesUpdatedObserver();
}
