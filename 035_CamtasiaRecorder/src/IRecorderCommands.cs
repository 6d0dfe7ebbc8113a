/*
 * Declares the shared Prism composite commands, which separate who triggers an action from who
 * performs it: handlers register child DelegateCommands, and executing a composite runs every
 * child. A composite with no registered child cannot execute, and a single child that cannot
 * execute disables the whole composite.
 */
using Prism.Commands;

namespace CamtasiaRecorder
{
    /// <summary>
    /// The recorder's commands, shared by the hot keys, the command line and the view models.
    /// </summary>
    public interface IRecorderCommands
    {
        CompositeCommand ToggleRecordingStateCommand { get; }
        CompositeCommand StopRecordingCommand { get; }
        CompositeCommand StartRecordingCommand { get; }
        CompositeCommand PauseRecordingCommand { get; }
        CompositeCommand ResumeRecordingCommand { get; }
        CompositeCommand WriteRecordingToFileCommand { get; }
        CompositeCommand EnableWebcamCommand { get; }
        CompositeCommand DisableWebcamCommand { get; }
        CompositeCommand SelectWebcamCommand { get; }
        CompositeCommand MuteSystemAudioCommand { get; }
        CompositeCommand UnmuteSystemAudioCommand { get; }
        CompositeCommand MuteDeviceAudioCommand { get; }
        CompositeCommand UnmuteDeviceAudioCommand { get; }
        CompositeCommand SelectDeviceAudioCommand { get; }
        CompositeCommand SetOutputPathCommand { get; }
        CompositeCommand SetScreenFrameRateCommand { get; }
        CompositeCommand SetRecordToH264Command { get; }
        CompositeCommand SetRecordToTSC2Command { get; }
        CompositeCommand AddMarkerCommand { get; }
        CompositeCommand EnableScreenRecordingCommand { get; }
        CompositeCommand DisableScreenRecordingCommand { get; }
        /// <summary>
        /// Named without the Command suffix; RecorderWindowViewModel registers a handler on it that
        /// takes a nullable bool.
        /// </summary>
        CompositeCommand SetHiddenMode { get; }
        CompositeCommand ExitRecorderCommand { get; }
    }
}
