using System;
using System.Diagnostics.CodeAnalysis;

namespace FeatureSwitching
{
    /// <summary>
    /// A class that is meant to interact with feature switches in recorder.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class FeatureSwitchStatusRetriever
    {
        private readonly ICamtasiaFeatureManager _camtasiaFeatureManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureSwitchStatusRetriever"/> class.
        /// </summary>
        public FeatureSwitchStatusRetriever(ICamtasiaFeatureManager camtasiaFeatureManager, IFeatureSwitchStatusRetrieverGate featureSwitchStatusRetrieverGate)
        {
            // A null manager is rejected here, because the event handler calls it without a check.
            _camtasiaFeatureManager = camtasiaFeatureManager ??
                throw new ArgumentNullException(nameof(camtasiaFeatureManager));

            if (featureSwitchStatusRetrieverGate == null)
            {
                throw new ArgumentNullException(nameof(featureSwitchStatusRetrieverGate));
            }

            // The gate's event holds a reference to this instance, which keeps it alive for as
            // long as the gate lives.
            featureSwitchStatusRetrieverGate.FeatureSwitchStatusRequested += this.FeatureSwitchStatusRequested;
        }

        /// <summary>
        /// Sets the enabled value in the event args based on the feature switch name.
        /// </summary>
        private void FeatureSwitchStatusRequested(object? sender, FeatureSwitchStatusRequestedEventArgs e)
        {
            // The handler writes its answer back into the event args, and the raiser reads
            // IsEnabled once the event returns.
            e.IsEnabled = _camtasiaFeatureManager.IsFeatureEnabled(e.FeatureName);
        }
    }
}
