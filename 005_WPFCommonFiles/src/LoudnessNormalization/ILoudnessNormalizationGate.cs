/*
 * Declares get and set pairs for project target loudness and for whether normalization applies,
 * plus a change event.
 */
using System;

namespace WPFCommonFiles.LoudnessNormalization
{
    public interface ILoudnessNormalizationGate
    {
        double GetProjectTargetLoudness();

        void SetProjectTargetLoudness(double loudness);

        bool ShouldApplyNormalization();

        void SetShouldApplyNormalization(bool shouldApply);

        event EventHandler<EventArgs> ApplyLoudnessNormalizationChangedEvent;
    }
}
