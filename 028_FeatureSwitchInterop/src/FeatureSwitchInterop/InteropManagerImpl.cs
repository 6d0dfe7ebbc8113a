using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FeatureSwitch;

namespace FeatureSwitchInterop
{
    // Stands in for the native half of InteropManager, the observer that the native feature-switch library notified.
    /// <summary>
    /// Native block of 12 bytes (the size InteropManager frees) that starts with the
    /// IFeatureSwitchesUpdated observer the library calls.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct InteropManagerImpl
    {
        private IFeatureSwitchesUpdated _featureSwitchesUpdated;

        /// <summary>
        /// Detaches the observer from the library before its block is freed. No native library
        /// holds it here, so there is nothing to detach.
        /// </summary>
        public void Release()
        {
        }
    }
}
