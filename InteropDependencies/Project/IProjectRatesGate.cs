using System;

namespace InteropDependencies.Project
{
    /// <summary>
    /// The engine's gate for the project's edit rate and frame rate.
    /// </summary>
    public interface IProjectRatesGate
    {
        /// <summary>
        /// Raised when the edit rate or the frame rate of the project changed.
        /// </summary>
        event EventHandler<ProjectRatesChangedEventArgs> ProjectRatesChanged;

        /// <summary>
        /// How media of another frame rate is converted to the project's rate.
        /// </summary>
        FrameRateConversionPreference GetFrameRatePreference();

        /// <summary>
        /// Upper bound, in whole frames per second, of the project frame rate.
        /// </summary>
        int GetHighestSupportedFrameRate();
    }
}
