// Stand-in for the native engine's project rates gate: it converts no media, so the preference stays
// the default (keep the current frame rate) and the highest frame rate is the highest the editor
// offers (60); it reports no change of the project's rates.
using System;
using InteropDependencies.Project;

namespace Editor
{
    public class ProjectRatesGate : IProjectRatesGate
    {
        internal const int HighestSupportedFrameRate = 60;

        public event EventHandler<ProjectRatesChangedEventArgs> ProjectRatesChanged;

        public FrameRateConversionPreference GetFrameRatePreference() => FrameRateConversionPreference.KeepCurrentFrameRate;

        public int GetHighestSupportedFrameRate() => HighestSupportedFrameRate;
    }
}
