using ObsaDex.ExtensibilityFramework;

namespace WPFCommonFiles.LoudnessNormalization
{
    /// <summary>
    /// Project-wide loudness normalization settings held by the host.
    /// </summary>
    public interface ILoudnessNormalizationAppContext : IAppContext
    {
        /// <summary>
        /// Get the loudness value that all audio media should be normalized to.
        /// </summary>
        /// <returns>loudness value in dB</returns>
        double GetProjectTargetLoudness();

        /// <summary>
        /// Sets the loudness value that all audio media should be normalized to.
        /// </summary>
        /// <param name="loudness">the new loudness value in dB</param>
        void SetProjectTargetLoudness(double loudness);

        /// <summary>
        /// Determines if loudness normalization is enabled for the project.
        /// </summary>
        /// <returns>True if all audio media should be normalized; false otherwise.</returns>
        bool ShouldApplyNormalization();

        /// <summary>
        /// Enables or disables all audio media to be normalized with respect to the project's target loudness value.
        /// </summary>
        /// <param name="shouldApply"></param>
        void SetShouldApplyNormalization(bool shouldApply);

        /// <summary>
        /// Turns on normalization done in the host's native code.
        /// </summary>
        void EnableNativeNormalizationFunctionality();
    }
}
