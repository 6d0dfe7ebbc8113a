// Stand-ins for small engine gates: each keeps what the editor tells it and answers from that;
// what would need the engine's media, audio or project data is refused.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Notifications;
using WPFCommonFiles.PlaceholderMedia;
using WPFCommonFiles.ProjectEditRate;

namespace Editor
{
    /// <summary>
    /// What the media preview (<see cref="InteropDependencies.Preview.IMediaPreviewManager"/>, through
    /// <see cref="GateProxy"/>) answers: whether it was last told to play; it shows and plays nothing.
    /// </summary>
    public class MediaPreview
    {
        public bool Playing { get; private set; }

        public bool IsPlaying() => Playing;

        public void Play() => Playing = true;

        public void Pause() => Playing = false;
    }

    /// <summary>
    /// The command history as the editor freezes it: whether it is frozen (the stand-in keeps no
    /// commands, so a restore brings nothing back) and the control edits open on its freezer.
    /// </summary>
    public class CommandHistory : WPFCommonFiles.Interfaces.ICommandHistoryGate, WPFCommonFiles.Interfaces.IHistoryFreezer
    {
        public bool IsFrozen { get; private set; }

        public List<InteropDependencies.Project.FreezeType> OpenEdits { get; } = new List<InteropDependencies.Project.FreezeType>();

        public void FreezeAndSaveGlobalCmdHistory() => IsFrozen = true;

        public void UnFreezeAndRestoreGlobalCmdHistory(bool restore) => IsFrozen = false;

        public void StartControlEdit(InteropDependencies.Project.FreezeType freezeType) => OpenEdits.Add(freezeType);

        public void EndControlEdit(InteropDependencies.Project.FreezeType freezeType, bool cancel) => OpenEdits.Remove(freezeType);
    }

    /// <summary>
    /// The in-product message the engine's service would give: none, unless one is set.
    /// </summary>
    public class InProductMessageProviderGate : IInProductMessageProviderGate
    {
        public string Message { get; set; }

        public string GetInProductMessage() => Message;

        public Task<string> GetInProductMessageAsync() => Task.FromResult(Message);
    }

    /// <summary>
    /// The stand-in makes no placeholders, so none is ever selected and nothing changes.
    /// </summary>
    public class PlaceholderMediaGate : IPlaceholderMedia
    {
        public void ChangeSelectedPlaceholderName(string newName)
        {
        }

        public void ChangeSelectedPlaceholderNote(string note)
        {
        }

        public PlaceholderMediaPropertiesEventArgs GetPlaceholderMediaPropertiesArgs() => null;
    }

    /// <summary>
    /// Keeps the add-ons the loaders register, as their JSON.
    /// </summary>
    public class AddOnsLibraryGate : InteropDependencies.Model.IAddOnsLibraryGate
    {
        public List<string> AddOns { get; } = new List<string>();

        public bool RegisterAddOn(string jsonContent)
        {
            AddOns.Add(jsonContent);
            return true;
        }
    }

    public class ProjectEditRateGate : IProjectEditRateGate
    {
        public event EventHandler<ProjectEditRateChangedEventArgs> ProjectEditRateChanged;

        public double EditRate { get; private set; }

        public EditingRateConversionTypes EditingRatePreference { get; private set; }

        public void ChangeProjectEditRate(double editRate)
        {
            EditRate = editRate;
            ProjectEditRateChanged?.Invoke(this, new ProjectEditRateChangedEventArgs { EditRate = editRate });
        }

        public EditingRateConversionTypes GetEditingRatePreference() => EditingRatePreference;

        public void SetEditingRatePreference(EditingRateConversionTypes editingRateConversion) => EditingRatePreference = editingRateConversion;

        /// <summary>
        /// The engine's one bound, as its project rates gate gives it.
        /// </summary>
        public int GetHighestSupportedFrameRate() => ProjectRatesGate.HighestSupportedFrameRate;
    }

    public class LoudnessNormalizationGate : WPFCommonFiles.LoudnessNormalization.ILoudnessNormalizationGate
    {
        public event EventHandler<EventArgs> ApplyLoudnessNormalizationChangedEvent;

        public double TargetLoudness { get; private set; }

        public bool ApplyNormalization { get; private set; }

        public double GetProjectTargetLoudness() => TargetLoudness;

        public void SetProjectTargetLoudness(double loudness) => TargetLoudness = loudness;

        public bool ShouldApplyNormalization() => ApplyNormalization;

        public void SetShouldApplyNormalization(bool shouldApply)
        {
            ApplyNormalization = shouldApply;
            ApplyLoudnessNormalizationChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Keeps the timeline gain set; the stand-in plays no audio, so it measures nothing and the
    /// channel count is refused.
    /// </summary>
    public class AudioAnalyzerGate : WPFCommonFiles.Interfaces.IAudioAnalyzerGate
    {
        public event EventHandler<WPFCommonFiles.EventArguments.AudioPlaybackMeasurementsCalculatedEventArgs> AudioPlaybackMeasurementsCalculated;
        public event EventHandler<InteropDependencies.AudioAnalyzer.TimelineGainChangedEventArgs> TimelineGainChanged;

        public double TimelineGain { get; private set; }

        public int GetNumberOfAudioChannels() => throw new NotSupportedException("The engine stand-in does not do IAudioAnalyzerGate.GetNumberOfAudioChannels");

        public void SetTimelineGain(double gain) => TimelineGain = gain;
    }
}

namespace Editor
{
    /// <summary>
    /// The engine's onboarding tips: the stand-in holds none, so each answers the interface's empty
    /// string for no tip.
    /// </summary>
    public class OnboardingGate : InteropDependencies.Onboarding.IOnboardingGate
    {
        public string GetOnboardingTooltipForTool(InteropDependencies.ToolMode toolMode) => string.Empty;

        public string GetOnboardingTooltipForExportButton() => string.Empty;

        public string GetOnboardingTooltipForGenerateAudioButton() => string.Empty;

        public string GetOnboardingTooltipForGenerateScriptButton() => string.Empty;

        public string GetOnboardingTooltipForOnboardingToggleButton() => string.Empty;

        public string GetOnboardingTooltipForInitialTip() => string.Empty;

        public string GetEditAsTextOnboardingTooltip() => string.Empty;
    }

    /// <summary>
    /// The engine's proxy files (lighter copies of large sources): the stand-in makes none, so there
    /// is none to stop or delete.
    /// </summary>
    public class ProxySources : InteropDependencies.Proxy.IProxySourceGate
    {
        public bool HasProxyFile(string sourceFilePath) => false;

        public void StopAllPendingProxyFiles()
        {
        }

        public void DeleteAllProxyFiles()
        {
        }
    }
}
