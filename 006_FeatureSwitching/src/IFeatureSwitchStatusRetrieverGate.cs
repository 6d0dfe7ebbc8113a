using System;

namespace FeatureSwitching
{
    /// <summary>
    /// The contract to use for interacting with <see cref="FeatureSwitchStatusRetriever"/>.
    /// </summary>
    public interface IFeatureSwitchStatusRetrieverGate
    {
        /// <summary>
        /// An event for making <see cref="FeatureSwitchStatusRetriever"/> aware of recorder feature switch status request,
        /// the <see cref="FeatureSwitchStatusRequestedEventArgs"/> should contain the featured switch name that should be respected.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification = "Unmanaged memory is being passed in for this event handler")]
        event EventHandler<FeatureSwitchStatusRequestedEventArgs> FeatureSwitchStatusRequested;

        /// <summary>
        /// Gets the unmanaged memory that points to the address of the instance implementing the gate.
        /// </summary>
        /// <remarks>
        /// The IFeatureSwitchStatusRetrieverGate is the class that will hanlde the unmanaged to managed memory and pass it into <see cref="FeatureSwitchStatusRetriever"/>.
        /// </remarks>
        IntPtr GetFeatureSwitchStatusRetriever();
    }
}
