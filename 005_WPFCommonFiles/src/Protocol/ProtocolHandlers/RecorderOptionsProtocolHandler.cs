/*
 * Turns a launch-recorder protocol string into command-line switches for the recorder. The scheme
 * and path must match RecorderOptionsProtocolParameters, and the editor must be able to run a
 * command. Each query option whose value parses as a boolean is mapped to an enable or disable
 * switch, and the joined switches go to the recorder launcher. Each of the four recognised option
 * names has its own pair of switch names, chosen by the boolean.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using InteropDependencies;
using NeverTranslateNS;
using WPFCommonFiles.Recorder;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public class RecorderOptionsProtocolHandler : IProtocolHandler
    {
        private readonly IEditorState _editorState;
        private readonly IRecorderLauncher _recorderLauncher;

        public RecorderOptionsProtocolHandler(IEditorState editorState, IRecorderLauncher recorderLauncher)
        {
            _editorState = editorState ?? throw new ArgumentNullException(nameof(editorState));
            _recorderLauncher = recorderLauncher ?? throw new ArgumentNullException(nameof(recorderLauncher));
        }

        public bool CanExecuteProtocol(string protocolString)
        {
            // The editor-state check comes first, so the string is not inspected at all while the
            // editor cannot run a command.
            return (_editorState.CanEditorExecuteCommand() && ProtocolParser.IsProtocolForScheme(protocolString, RecorderOptionsProtocolParameters.ProtocolScheme) && IsCompatibleProtocol(protocolString));
        }

        public void ExecuteProtocolAction(string protocolString)
        {
            string argumentString = string.Empty;
            Uri uri = new Uri(protocolString);
            // HttpUtility.ParseQueryString decodes the query into key/value pairs; for example
            // "?recordCamera=false&recordScreen=true" gives two entries.
            NameValueCollection recorderOptions = HttpUtility.ParseQueryString(uri.Query);

            if (CanExecuteProtocol(protocolString))
            {
                // Enumerating a NameValueCollection yields its keys, so option is a query key and
                // the indexer below fetches its value.
                foreach (string option in recorderOptions)
                {
                    // Values other than "true" or "false" (case ignored), and a missing value,
                    // do not parse; such options are skipped.
                    if (!bool.TryParse(recorderOptions[option], out bool isEnabled))
                    {
                        continue;
                    }
                    // Each switch gets a leading dash and a trailing space, so the example query
                    // produces "-DisableWebcam -EnableScreenRecording ".
                    argumentString += NeverTranslateClass.NeverTranslate($"-{AssembleParameters(option, isEnabled)} ");
                }

                // The launcher is called even when no option parsed, and then the argument string
                // is empty.
                _recorderLauncher.LaunchRecorderFromEditor(argumentString);
            }
        }

        private string AssembleParameters(string recorderOption, bool isEnabled)
        {
            // Names are matched case-sensitively against the same literals that
            // RecorderOptionsProtocolParameters declares as constants.
            switch (recorderOption)
            {
                case "recordCamera":
                    return GetRecordCameraOption(isEnabled);
                case "recordScreen":
                    return GetRecordScreenOption(isEnabled);
                case "recordSystemAudio":
                    return GetRecordSystemAudioOption(isEnabled);
                case "recordSoundInput":
                    return GetRecordSoundInputOption(isEnabled);
                default:
                    return string.Empty;
            }
        }

        public bool IsCompatibleProtocol(string protocolString)
        {
            // Only scheme and path are checked; unlike the authentication handler, there is no
            // version check and no "///" rewrite.
            return ProtocolParser.IsProtocolForScheme(protocolString, RecorderOptionsProtocolParameters.ProtocolScheme) && ProtocolParser.IsProtocolForPath(protocolString, RecorderOptionsProtocolParameters.ProtocolPath);
        }

        private string GetRecordCameraOption(bool isEnabled)
        {
            if (!isEnabled)
            {
                return "DisableWebcam";
            }

            return "EnableWebcam";
        }

        private string GetRecordScreenOption(bool isEnabled)
        {
            if (!isEnabled)
            {
                return "DisableScreenRecording";
            }

            return "EnableScreenRecording";
        }

        private string GetRecordSystemAudioOption(bool isEnabled)
        {
            if (!isEnabled)
            {
                // The audio options map to mute and unmute switches instead of enable and disable.
                return "MuteSystemAudio";
            }

            return "UnmuteSystemAudio";
        }

        private string GetRecordSoundInputOption(bool isEnabled)
        {
            if (!isEnabled)
            {
                return "MuteDeviceAudio";
            }

            return "UnmuteDeviceAudio";
        }
    }
}
