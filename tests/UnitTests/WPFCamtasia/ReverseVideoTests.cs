/*
 * Checks that starting a reverse-video transcode hands the gate the configured transcoding XML,
 * not the encoder's location. Both values are set in a NativeConfigGate, and the gate keeps what
 * it receives.
 */
using System;
using Editor;
using InteropDependencies.Registry;
using InteropDependencies.ReverseVideo;
using SharedManagedTypes;
using SharedManagedTypes.SupportedFileExtensions;
using SystemWrapper.IO;
using WPFCamtasia.ReverseVideos;
using WPFCommonFiles.Extensibility.Dialogs;
using Xunit;

namespace UnitTests.WPFCamtasia
{
    public class ReverseVideoTests
    {
        /// <summary>
        /// Keeps the configuration string passed to StartCreatingReverseVideo. It reports every
        /// source as reversible, so the start is never refused.
        /// </summary>
        private sealed class ReverseVideoGate : IReverseVideoGate
        {
            public string TranscodingConfig;
            public event EventHandler<ReverseVideoFailedEventArgs> ReverseVideoFailed { add { } remove { } }
            public bool CanCreateReverseVideo(string sourceFilePath) => true;
            public void StartCreatingReverseVideo(string sourceFilePath, string destinationFilePath, string transcodingConfig) => TranscodingConfig = transcodingConfig;
            public void CancelReverseVideo(string destinationFilePath) { }
        }

        [Fact]
        public void AReverseTranscodeIsGivenTheTranscodingConfigurationRatherThanTheEncodersLocation()
        {
            var config = new NativeConfigGate();
            // The two settings hold different values, so the assertion can tell which one reached
            // the gate.
            config.SetNativeConfigStringValue(NativeConfigType.ReverseVideoTranscodingXmlConfig, "<Transcode />");
            config.SetNativeConfigStringValue(NativeConfigType.FfmpegLocation, "ffmpeg.exe");
            var gate = new ReverseVideoGate();

            new ReverseVideo(gate, config, new UniqueNameCreator(new DirectoryWrap(), new FileWrap()), new DialogDisplayer(),
                new SupportedFileExtensionChecker(), new DirectoryWrap()).StartReverseVideoTranscode("clip.mp4");

            Assert.Equal("<Transcode />", gate.TranscodingConfig);
        }
    }
}
