/*
 * Holds one Prism CompositeCommand for each recorder action, covering recording control, markers,
 * webcam, audio, output format, frame rate, hidden mode and exit. When one is executed, it runs
 * every child command registered with it. It can execute only when all of its children can. This
 * lets several parts of the app attach handlers to the same action and have them triggered
 * together.
 */
using Prism.Commands;

namespace CamtasiaRecorder
{
    /// <summary>
    /// Each property is get-only with an initializer, so the same command instance lasts as long as
    /// this object. Handlers must be registered on these instances, since the instances cannot be
    /// replaced.
    /// </summary>
    public class RecorderCommands : IRecorderCommands 
    {
        public CompositeCommand ToggleRecordingStateCommand { get; } = new CompositeCommand();
        public CompositeCommand StopRecordingCommand { get; } = new CompositeCommand();
        public CompositeCommand StartRecordingCommand { get; } = new CompositeCommand();
        public CompositeCommand PauseRecordingCommand { get; } = new CompositeCommand();
        public CompositeCommand ResumeRecordingCommand { get; } = new CompositeCommand();
        public CompositeCommand WriteRecordingToFileCommand { get; } = new CompositeCommand();
        public CompositeCommand EnableWebcamCommand { get; } = new CompositeCommand();
        public CompositeCommand DisableWebcamCommand { get; } = new CompositeCommand();
        public CompositeCommand SelectWebcamCommand { get; } = new CompositeCommand();
        public CompositeCommand MuteSystemAudioCommand { get; } = new CompositeCommand();
        public CompositeCommand UnmuteSystemAudioCommand { get; } = new CompositeCommand();
        public CompositeCommand MuteDeviceAudioCommand { get; } = new CompositeCommand();
        public CompositeCommand UnmuteDeviceAudioCommand { get; } = new CompositeCommand();
        public CompositeCommand SelectDeviceAudioCommand { get; } = new CompositeCommand();
        public CompositeCommand SetOutputPathCommand { get; } = new CompositeCommand();
        public CompositeCommand SetScreenFrameRateCommand { get; } = new CompositeCommand();
        public CompositeCommand SetRecordToH264Command { get; } = new CompositeCommand();
        public CompositeCommand SetRecordToTSC2Command { get; } = new CompositeCommand();
        public CompositeCommand AddMarkerCommand { get; } = new CompositeCommand();
        public CompositeCommand EnableScreenRecordingCommand { get; } = new CompositeCommand();
        public CompositeCommand DisableScreenRecordingCommand { get; } = new CompositeCommand();
        /// <summary>
        /// Named without the Command suffix, but it is a CompositeCommand like the others.
        /// </summary>
        public CompositeCommand SetHiddenMode { get; } = new CompositeCommand();
        public CompositeCommand ExitRecorderCommand { get; } = new CompositeCommand();
    }
}
