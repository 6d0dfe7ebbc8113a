/*
 * Names the scheme and path of the recorder-launch protocol and the four query option keys it
 * understands; the handler's switch matches these same option names.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public static class RecorderOptionsProtocolParameters
    {
        public static string ProtocolScheme
        {
            get { return NeverTranslateClass.NeverTranslate("obsadexcamtasia"); }
        }

        public static string ProtocolPath
        {
            get { return NeverTranslateClass.NeverTranslate("launchRecorder"); }
        }

        public const string RecordScreenCommand = "recordScreen";
        public const string RecordCameraCommand = "recordCamera";
        public const string RecordSystemAudioCommand = "recordSystemAudio";
        public const string RecordSoundInputCommand = "recordSoundInput";
    }
}
