/*
 * Turns command-line arguments into recorder actions. It first publishes a
 * ShowRecorderFromCommandLineEvent, then parses the arguments and runs each recognised command
 * through the matching IRecorderCommands command. Commands run in the fixed order written here,
 * not in the order they appear on the command line. For example, format, frame rate and output
 * path are applied before Record, and Exit runs last. A command runs only when its CanExecute
 * allows it, and a numeric argument that fails to parse skips its command without error.
 */
using Prism.Events;
using WPFSharedFiles.CommandLine;
using CamtasiaRecorder.Events;

namespace CamtasiaRecorder.CommandLine
{
    public class RecorderCommandLineHandler : ICommandLineArgHandler
    {
        public RecorderCommandLineHandler(IEventAggregator eventAggregator, IRecorderCommands recorderCommands, RecorderCommandLineParser recorderCommandLineParser)
        {
            _eventAggregator = eventAggregator ?? throw new System.ArgumentNullException(nameof(eventAggregator));
            _recorderCommands = recorderCommands ?? throw new System.ArgumentNullException(nameof(recorderCommands));
            _recorderCommandLineParser = recorderCommandLineParser ?? throw new System.ArgumentNullException(nameof(recorderCommandLineParser));
        }

        public void HandleArgs(string[] args)
        {
            // Published before parsing, so the event goes out even when the arguments contain no
            // known command.
            _eventAggregator.GetEvent<ShowRecorderFromCommandLineEvent>().Publish();

            // The parser builds a new Commands object on every call, so reading it right after
            // ParseArgs gives only this call's commands.
            _recorderCommandLineParser.ParseArgs(args);
            HandleRecorderCommands(_recorderCommandLineParser.Commands);
        }

        private void HandleRecorderCommands(CommandLineParameters commands)
        {
            // Each check tests that the command is present first, so CanExecute is never called
            // for an absent command.
            if (commands.HasCommand("SetRecordToH264") && _recorderCommands.SetRecordToH264Command.CanExecute(null))
            {
                _recorderCommands.SetRecordToH264Command.Execute(null);
            }

            if (commands.HasCommand("SetRecordToTSC2") && _recorderCommands.SetRecordToTSC2Command.CanExecute(null))
            {
                _recorderCommands.SetRecordToTSC2Command.Execute(null);
            }

            // The argument must parse as an int. For example, SetScreenFrameRate 30 passes 30,
            // while a missing or non-numeric value skips the command.
            if (commands.HasCommand("SetScreenFrameRate") &&
                int.TryParse(commands.CommandValue("SetScreenFrameRate"), out int frameRate) &&
                _recorderCommands.SetScreenFrameRateCommand.CanExecute(frameRate))
            {
                _recorderCommands.SetScreenFrameRateCommand.Execute(frameRate);
            }

            // The path is passed exactly as given. It may be null when no value followed the
            // option, and CanExecute decides whether to accept it.
            if (commands.HasCommand("SetOutputPath"))
            {
                string outputPath = commands.CommandValue("SetOutputPath");
                if (_recorderCommands.SetOutputPathCommand.CanExecute(outputPath))
                {
                    _recorderCommands.SetOutputPathCommand.Execute(outputPath);
                }
            }

            // The parsed integer is passed unchanged to both CanExecute and Execute.
            if (commands.HasCommand("SelectWebcam") &&
                int.TryParse(commands.CommandValue("SelectWebcam"), out int width) &&
                _recorderCommands.SelectWebcamCommand.CanExecute(width))
            {
                _recorderCommands.SelectWebcamCommand.Execute(width);
            }

            // When both EnableWebcam and DisableWebcam are given and can execute, Enable runs
            // first and Disable second, so the webcam ends disabled.
            if (commands.HasCommand("EnableWebcam") && _recorderCommands.EnableWebcamCommand.CanExecute(null))
            {
                _recorderCommands.EnableWebcamCommand.Execute(null);
            }

            if (commands.HasCommand("DisableWebcam") && _recorderCommands.DisableWebcamCommand.CanExecute(null))
            {
                _recorderCommands.DisableWebcamCommand.Execute(null);
            }

            // Unmute runs before Mute, so when both are given and can execute, system audio ends
            // muted.
            if (commands.HasCommand("UnmuteSystemAudio") && _recorderCommands.UnmuteSystemAudioCommand.CanExecute(null))
            {
                _recorderCommands.UnmuteSystemAudioCommand.Execute(null);
            }

            if (commands.HasCommand("MuteSystemAudio") && _recorderCommands.MuteSystemAudioCommand.CanExecute(null))
            {
                _recorderCommands.MuteSystemAudioCommand.Execute(null);
            }

            // Device audio follows the same order: unmute first, then mute, then device selection.
            if (commands.HasCommand("UnmuteDeviceAudio") && _recorderCommands.UnmuteDeviceAudioCommand.CanExecute(null))
            {
                _recorderCommands.UnmuteDeviceAudioCommand.Execute(null);
            }

            if (commands.HasCommand("MuteDeviceAudio") && _recorderCommands.MuteDeviceAudioCommand.CanExecute(null))
            {
                _recorderCommands.MuteDeviceAudioCommand.Execute(null);
            }

            if (commands.HasCommand("SelectDeviceAudio") &&
                int.TryParse(commands.CommandValue("SelectDeviceAudio"), out int id) &&
                _recorderCommands.SelectDeviceAudioCommand.CanExecute(id))
            {
                _recorderCommands.SelectDeviceAudioCommand.Execute(id);
            }

            // When both screen-recording commands are given and can execute, Enable runs first and
            // Disable second, so screen recording ends disabled.
            if (commands.HasCommand("EnableScreenRecording") && _recorderCommands.EnableScreenRecordingCommand.CanExecute(null))
            {
                _recorderCommands.EnableScreenRecordingCommand.Execute(null);
            }

            if (commands.HasCommand("DisableScreenRecording") && _recorderCommands.DisableScreenRecordingCommand.CanExecute(null))
            {
                _recorderCommands.DisableScreenRecordingCommand.Execute(null);
            }

            // Record, Pause, Resume and Stop run in that order within one call. Each is gated by
            // its own CanExecute, checked at that moment, so giving several of them chains them in
            // one invocation.
            if (commands.HasCommand("Record") && _recorderCommands.StartRecordingCommand.CanExecute(null))
            {
                _recorderCommands.StartRecordingCommand.Execute(null);
            }

            if (commands.HasCommand("Pause") && _recorderCommands.PauseRecordingCommand.CanExecute(null))
            {
                _recorderCommands.PauseRecordingCommand.Execute(null);
            }

            if (commands.HasCommand("Resume") && _recorderCommands.ResumeRecordingCommand.CanExecute(null))
            {
                _recorderCommands.ResumeRecordingCommand.Execute(null);
            }

            if (commands.HasCommand("Stop") && _recorderCommands.StopRecordingCommand.CanExecute(null))
            {
                _recorderCommands.StopRecordingCommand.Execute(null);
            }

            if (commands.HasCommand("WriteTofile") && _recorderCommands.WriteRecordingToFileCommand.CanExecute(null))
            {
                _recorderCommands.WriteRecordingToFileCommand.Execute(null);
            }

            // CanExecute is checked with null, but Execute receives true. Unhide below passes
            // false and runs after Hide, so it prevails when both are given.
            if (commands.HasCommand("Hide") && _recorderCommands.SetHiddenMode.CanExecute(null))
            {
                _recorderCommands.SetHiddenMode.Execute(true);
            }

            if (commands.HasCommand("Unhide") && _recorderCommands.SetHiddenMode.CanExecute(null))
            {
                _recorderCommands.SetHiddenMode.Execute(false);
            }

            // Handled last, so every other command given alongside Exit runs first.
            if (commands.HasCommand("Exit") && _recorderCommands.ExitRecorderCommand.CanExecute(null))
            {
                _recorderCommands.ExitRecorderCommand.Execute(null);
            }
        }

        private readonly IEventAggregator _eventAggregator;
        private readonly IRecorderCommands _recorderCommands;
        private readonly RecorderCommandLineParser _recorderCommandLineParser;
    }
}
