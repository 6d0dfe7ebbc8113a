/*
 * Exercises the screen recorder's file naming, moving of finished recordings, crash recovery,
 * command-line switches, hand-off of arguments from a second launch, registry-backed settings and
 * container wiring, each test building real recorder classes over a temporary folder and an
 * in-memory registry. Calls into the native recorder, the editor launcher and similar interfaces
 * go to CallRecorder proxies; the tests assert on the call names and arguments those proxies log
 * and set return values through their Answers map. xUnit builds a new instance for each test, so
 * each test gets its own folder (made in the constructor, deleted in Dispose) and its own
 * registry.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using CamtasiaRecorder;
using CamtasiaRecorder.CommandLine;
using CamtasiaRecorder.Config;
using CamtasiaRecorder.Events;
using CamtasiaRecorder.FileManager;
using CamtasiaRecorder.Models;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using CamtasiaRecorder.Options;
using CamtasiaRecorder.SingleInstance;
using EditionConstantsCS;
using Prism.Commands;
using Prism.Events;
using SharedManagedTypes;
using SystemWrapper.IO;
using WPFSharedFiles.CommandLine;
using WPFSharedFiles.SingleInstance;
using Xunit;

namespace UnitTests.Recorder
{
    public class RecorderTests : IDisposable
    {
        /// <summary>
        /// Format "N" gives 32 hex digits with no hyphens, so each test instance's folder name is
        /// unique and plain.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "recorder-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// One registry is shared by everything a test builds, so a value that CrashRecovery or one
        /// RecorderConfig writes can be read back by a second instance or by RecoveryMarker.
        /// </summary>
        private readonly MemoryRegistry _registry = new MemoryRegistry();

        public RecorderTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // Recursive, so files a test leaves behind, such as a moved recording, go with the
            // folder.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Wraps one string option in a fresh RecorderOptions, so the class under test reads the
        /// test folder for that id; value must be a string or null, or the cast throws.
        /// </summary>
        private RecorderOptions Options(string id, object value)
        {
            var options = new RecorderOptions();
            options.Set(new RecorderOption<string> { Id = id, Value = (string)value });
            return options;
        }

        /// <summary>
        /// Reads the crash recovery location as stored under the recorder's key in the current-user
        /// hive; the tests expect an empty string once the marker is cleared.
        /// </summary>
        private string RecoveryMarker() =>
            (string)_registry.Keys["HKEY_CURRENT_USER\\" + RegistryKeyPathProvider.RecorderRegKeyPath]["CrashRecoveryLocation"];

        [Fact]
        public void AnAutomaticNameIsARecordingNameInTheOutputFolder()
        {
            // The unique-name creator runs over the real file system, so the name is checked
            // against what is actually in the test folder.
            var rule = new AutoFileNameGenerationRule(new UniqueNameCreator(new DirectoryWrap(), new FileWrap()), Options(OptionIds.DefaultOutputFolder, _folder));

            var name = rule.CreateFileName();

            Assert.Equal(_folder, Path.GetDirectoryName(name));
            Assert.StartsWith("Rec ", Path.GetFileName(name));
            Assert.EndsWith(".trec", name);
        }

        [Fact]
        public void ADateBecomesAHyphenatedRecordingName()
        {
            // A fixed time and the en-US culture make the name predictable: 13:05:09 on 3/14/2024
            // becomes the 12-hour "1-05-09-PM" after the hyphenated date.
            var name = TrecNameGenerator.Generate(new DateTime(2024, 3, 14, 13, 5, 9), CultureInfo.GetCultureInfo("en-US"));

            Assert.Equal("Rec 3-14-2024-1-05-09-PM.trec", name);
        }

        [Fact]
        public void AFinishedRecordingIsMovedAndHandedToTheEditor()
        {
            // Create returns the proxy and its call log as a pair.
            var (recorder, recorderCalls) = CallRecorder.Create<IRecorder>();
            var (editor, editorCalls) = CallRecorder.Create<IEditorLauncher>();
            // The temporary storage option puts the temp recording folder inside the test folder,
            // so Dispose cleans it up as well.
            var tempFile = new TempTrecFile(new UniqueNameCreator(new DirectoryWrap(), new FileWrap()), new DirectoryWrap(), recorder, Options(OptionIds.TemporaryStorageFolder, _folder));
            var crashRecovery = new CrashRecovery(_registry, new DirectoryWrap(), recorder);
            var manager = new RecordingFileManager(new FileWrap(), crashRecovery, editor, tempFile);
            // The temp file must exist before its folder is stored as the recovery location; this
            // mirrors a recording in progress, so saving must clear the marker afterwards.
            tempFile.CreateTempTrecFile();
            crashRecovery.SetRecoveryLocation(tempFile.CurrentTempTrecFolder);
            // Known content lets the check on the destination show that this very file was moved.
            File.WriteAllText(tempFile.CurrentTempTrecFile, "recording");
            var destination = Path.Combine(_folder, "Rec 1.trec");

            // One call is expected to move the file, delete the temp folder, clear the marker to
            // empty and hand the destination to the editor exactly once.
            manager.SaveRecording(tempFile.CurrentTempTrecFile, destination);

            Assert.Equal("recording", File.ReadAllText(destination));
            Assert.False(Directory.Exists(tempFile.CurrentTempTrecFolder));
            Assert.Equal(string.Empty, RecoveryMarker());
            Assert.Equal(new object[] { tempFile.CurrentTempTrecFile }, recorderCalls.Calls.Single(c => c.Name == "SetTRECFileName").Args);
            Assert.Equal(new object[] { destination }, editorCalls.Calls.Single().Args);
        }

        [Fact]
        public void ALeftOverRecordingIsRepairedInItsFolder()
        {
            var (recorder, recorderCalls) = CallRecorder.Create<IRecorder>();
            // Answers maps a method name to a function of its arguments; returning true reports
            // the repair as successful.
            recorderCalls.Answers["RecoverRecording"] = args => true;
            var crashRecovery = new CrashRecovery(_registry, new DirectoryWrap(), recorder);
            // The marker points at the test folder itself, which exists, so recovery is reported
            // as needed.
            crashRecovery.SetRecoveryLocation(_folder);

            Assert.True(crashRecovery.IsRecoveryNeeded());
            var recovered = crashRecovery.Recover();

            // Recover passes the folder with a trailing separator; the expected arguments are that
            // folder, the source file in it and the output path that Recover also returns.
            var folder = _folder + Path.DirectorySeparatorChar;
            Assert.Equal(Path.Combine(folder, "recovered.trec"), recovered);
            Assert.Equal(new object[] { folder, Path.Combine(folder, "cs_recording.trec"), recovered }, recorderCalls.Calls.Single().Args);
        }

        [Fact]
        public void ALeftOverRecordingThatCannotBeRepairedFailsAndCanBeDeleted()
        {
            // No answer is set for RecoverRecording here, and the test expects Recover to throw
            // RecoveryFailedException.
            var (recorder, _) = CallRecorder.Create<IRecorder>();
            var crashRecovery = new CrashRecovery(_registry, new DirectoryWrap(), recorder);
            var leftOver = Path.Combine(_folder, "trecRec");
            Directory.CreateDirectory(leftOver);
            crashRecovery.SetRecoveryLocation(leftOver);

            Assert.Throws<RecoveryFailedException>(() => crashRecovery.Recover());
            // After the failure, the leftover folder can still be removed, and with it gone no
            // recovery is needed.
            crashRecovery.DeleteTempRecordingDirectory();

            Assert.False(Directory.Exists(leftOver));
            Assert.False(crashRecovery.IsRecoveryNeeded());
        }

        [Fact]
        public void AMarkerForAFolderThatIsGoneIsCleared()
        {
            var (recorder, _) = CallRecorder.Create<IRecorder>();
            var crashRecovery = new CrashRecovery(_registry, new DirectoryWrap(), recorder);
            // The folder is never created, so the stored location names a missing folder.
            crashRecovery.SetRecoveryLocation(Path.Combine(_folder, "gone"));

            // Checking a marker whose folder is gone returns false and also resets the stored
            // value to empty, as the next assert shows.
            Assert.False(crashRecovery.IsRecoveryNeeded());
            Assert.Equal(string.Empty, RecoveryMarker());
        }

        [Fact]
        public void CommandLineSwitchesRunAsRecorderCommandsSettingsFirst()
        {
            var aggregator = new EventAggregator();
            var commands = new RecorderCommands();
            var ran = new System.Collections.Generic.List<string>();
            aggregator.GetEvent<ShowRecorderFromCommandLineEvent>().Subscribe(() => ran.Add("Show"));
            // Each registered delegate appends to ran, so the list records the order in which the
            // handler runs the commands.
            commands.StartRecordingCommand.RegisterCommand(new DelegateCommand(() => ran.Add("Record")));
            commands.SetOutputPathCommand.RegisterCommand(new DelegateCommand<string>(path => ran.Add("Output " + path)));
            commands.ExitRecorderCommand.RegisterCommand(new DelegateCommand(() => ran.Add("Exit")));
            var handler = new RecorderCommandLineHandler(aggregator, commands, new RecorderCommandLineParser());

            // The arguments come out of order on purpose: the show event runs first, the output
            // path before recording and exit last; the unknown switch is skipped, a dash prefix
            // and any letter case are accepted, and the path loses its quotes.
            handler.HandleArgs(new[] { "/exit", "-record", "/Unknown", "/SetOutputPath", "\"C:\\Videos\\Takes\"" });

            Assert.Equal(new[] { "Show", "Output C:\\Videos\\Takes", "Record", "Exit" }, ran);
        }

        [Fact]
        public void AScreenRecordingSwitchIsAppliedBeforeRecordStarts()
        {
            var aggregator = new EventAggregator();
            var commands = new RecorderCommands();
            var ran = new System.Collections.Generic.List<string>();
            commands.StartRecordingCommand.RegisterCommand(new DelegateCommand(() => ran.Add("Record")));
            commands.DisableScreenRecordingCommand.RegisterCommand(new DelegateCommand(() => ran.Add("Screen off")));
            var handler = new RecorderCommandLineHandler(aggregator, commands, new RecorderCommandLineParser());

            // /Record comes first in the arguments, yet disabling screen recording runs before
            // recording starts.
            handler.HandleArgs(new[] { "/Record", "/DisableScreenRecording" });

            Assert.Equal(new[] { "Screen off", "Record" }, ran);
        }

        [Fact]
        public void ASecondLaunchHandsItsArgumentsToTheFirst()
        {
            var (names, nameCalls) = CallRecorder.Create<IMutexNameProvider>();
            var pipeName = "recorder-tests-" + Guid.NewGuid().ToString("N");
            // The mutex name doubles as the pipe name, so a unique name keeps this test from
            // reaching another run or a real recorder.
            nameCalls.Answers["GetMutexName"] = _ => pipeName;
            var (handler, handlerCalls) = CallRecorder.Create<ICommandLineArgHandler>();
            var received = new System.Threading.ManualResetEventSlim();
            // HandleArgs runs on the listener's side; setting the event lets the test wait for it,
            // and null is the answer for a method with no result.
            handlerCalls.Answers["HandleArgs"] = _ => { received.Set(); return null; };
            // Disposing at the end of the test closes the listening pipe.
            using var first = new FirstInstance(names, new LoopbackPipeServerFactory(), handler);
            first.ListenForOtherInstances();

            new RecorderSingleInstance(names, new NamedPipeClientStreamFactory()).PassArgsToFirstInstance(new[] { "/Record", "/SetOutputPath", "C:\\Takes" });

            // The ten-second limit makes a broken hand-off fail instead of hanging the run.
            Assert.True(received.Wait(TimeSpan.FromSeconds(10)));
            // The arguments arrive unchanged, as the single argument of one HandleArgs call.
            Assert.Equal(new[] { "/Record", "/SetOutputPath", "C:\\Takes" }, (string[])handlerCalls.Calls.Single().Args[0]);
        }

        /// <summary>
        /// The product's pipe factory sets a Windows access list; this one makes the same pipe
        /// without it, so the test runs anywhere.
        /// </summary>
        private sealed class LoopbackPipeServerFactory : INamedPipeServerStreamFactory
        {
            public INamedPipeServerStream CreateNamedPipeServerStream(string pipeName, System.IO.Pipes.PipeDirection pipeDirection)
            {
                // One server instance, byte mode and asynchronous options so that
                // BeginWaitForConnection and EndWaitForConnection work on it.
                return new LoopbackPipeServer(new NamedPipeServerStreamWrapper(new System.IO.Pipes.NamedPipeServerStream(pipeName, pipeDirection, 1,
                    System.IO.Pipes.PipeTransmissionMode.Byte, System.IO.Pipes.PipeOptions.Asynchronous)));
            }
        }

        /// <summary>
        /// A wait that Dispose ends fails here with a SocketException at times; on Windows it is
        /// the IOException or ObjectDisposedException that FirstInstance catches.
        /// </summary>
        private sealed class LoopbackPipeServer : INamedPipeServerStream
        {
            private readonly NamedPipeServerStreamWrapper _pipe;

            public LoopbackPipeServer(NamedPipeServerStreamWrapper pipe) => _pipe = pipe;

            public Stream StreamInstance => _pipe.StreamInstance;

            public IAsyncResult BeginWaitForConnection(AsyncCallback callback, object state) => _pipe.BeginWaitForConnection(callback, state);

            public void EndWaitForConnection(IAsyncResult asyncResult)
            {
                try
                {
                    _pipe.EndWaitForConnection(asyncResult);
                }
                catch (System.Net.Sockets.SocketException e)
                {
                    // The SocketException is kept as the inner exception, so its message and stack
                    // survive while the outer type becomes one that FirstInstance handles.
                    throw new IOException(e.Message, e);
                }
            }

            public void Close() => _pipe.Close();

            public void CopyTo(SystemInterface.IO.IStream destination) => _pipe.CopyTo(destination);

            public void Dispose() => _pipe.Dispose();
        }

        [Fact]
        public void RecorderSettingsAreWrittenToAndReadFromTheRegistry()
        {
            var config = new RecorderConfig(_registry);
            // With an empty registry, Load leaves the defaults in place: microphone recording on
            // and the asserted delay.
            config.Load();
            Assert.True(config.MicrophoneConfig.RecordMicrophone);
            Assert.Equal(200, config.DelayMSAfterMask);

            config.RecordSystemAudio = false;
            config.MicrophoneConfig.SelectedMicrophoneName = "USB Microphone";
            config.CameraConfig.RecordCamera = false;
            config.ScreenConfig.CaptureRect = new System.Drawing.Rectangle(10, 20, 640, 480);
            // Save writes every changed setting; a new instance over the same registry must read
            // each back, the capture rectangle included.
            config.Save();
            var reloaded = new RecorderConfig(_registry);
            reloaded.Load();

            Assert.False(reloaded.RecordSystemAudio);
            Assert.Equal("USB Microphone", reloaded.MicrophoneConfig.SelectedMicrophoneName);
            Assert.False(reloaded.CameraConfig.RecordCamera);
            Assert.Equal(new System.Drawing.Rectangle(10, 20, 640, 480), reloaded.ScreenConfig.CaptureRect);
        }

        [Fact]
        public void AnEmptyStoredCaptureAreaIsIgnored()
        {
            var config = new RecorderConfig(_registry);
            // Saving a new config stores its default capture area, which is empty.
            config.Save();
            var reloaded = new RecorderConfig(_registry);
            reloaded.ScreenConfig.CaptureRect = new System.Drawing.Rectangle(1, 2, 3, 4);

            // Loading the empty area must keep the rectangle set just before, not overwrite it.
            reloaded.Load();

            Assert.Equal(new System.Drawing.Rectangle(1, 2, 3, 4), reloaded.ScreenConfig.CaptureRect);
        }
        /// <summary>
        /// The container as the start builds it from the registrations, with this machine's
        /// engine, registry and windows left out: a recorder that records calls, the in-memory
        /// registry and displayers that are never shown.
        /// </summary>
        private Prism.Ioc.DryIocContainerExtension RecorderContainer(IEventAggregator aggregator)
        {
            // Prism's default DryIoc rules, as the container is built for the app.
            var container = new Prism.Ioc.DryIocContainerExtension(new DryIoc.Container(Prism.Ioc.DryIocContainerExtension.DefaultRules));
            // The test's aggregator goes in first, so its subscriptions and the recorder's
            // publishers share one event hub.
            container.RegisterInstance(typeof(IEventAggregator), aggregator);
            RecorderRegistrations.RegisterServices(container);
            // These instances come after RegisterServices, so the call-logging recorder, the
            // shared registry and the displayers are what resolution returns.
            container.RegisterInstance(typeof(IRecorder), CallRecorder.Create<IRecorder>().Proxy);
            container.RegisterInstance(typeof(SystemInterface.Microsoft.Win32.IRegistry), _registry);
            // GetUninitializedObject makes the displayer without running its constructor, so no
            // dialog or window is set up; the tests must not reach code that needs one.
            container.RegisterInstance(typeof(CamtasiaRecorder.Dialogs.IRecorderDialogDisplayer),
                System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(CamtasiaRecorder.Dialogs.RecorderDialogDisplayer)));
            container.RegisterInstance(typeof(CamtasiaRecorder.RecordingUI.IRecordingWindowDisplayer),
                System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(CamtasiaRecorder.RecordingUI.RecordingWindowDisplayer)));
            return container;
        }

        [Fact]
        public void HideAndUnhideOnTheCommandLineHideAndShowTheRecorderWindow()
        {
            var aggregator = new EventAggregator();
            var container = RecorderContainer(aggregator);
            var shown = new System.Collections.Generic.List<string>();
            aggregator.GetEvent<HideRecorderWindowEvent>().Subscribe(() => shown.Add("Hidden"));
            aggregator.GetEvent<ShowRecorderWindowEvent>().Subscribe(() => shown.Add("Shown"));
            ((RecorderWindowViewModel)container.Resolve(typeof(RecorderWindowViewModel))).Initialize();
            var handler = (ICommandLineArgHandler)container.Resolve(typeof(ICommandLineArgHandler));
            var config = (IRecorderConfig)container.Resolve(typeof(IRecorderConfig));

            handler.HandleArgs(new[] { "/Hide" });
            // /Hide sets hidden mode and raises the hide event; /Unhide clears it and raises the
            // show event, in that order.
            Assert.True(config.HiddenMode);
            handler.HandleArgs(new[] { "/Unhide" });

            Assert.False(config.HiddenMode);
            Assert.Equal(new[] { "Hidden", "Shown" }, shown);
        }

        [Fact]
        public void TheInstallerSeesARunningRecorder()
        {
            // Uses the real default name, so the test expects no other recorder to be running on
            // the machine.
            using (var recorder = new RecorderSingleInstance())
            {
                Assert.True(recorder.IsFirstInstance());
                Assert.True(CamtasiaInstallerUI.Helpers.CamtasiaRunningHelper.DetectCamtasia().HasFlag(CamtasiaInstallerUI.DataTypes.RunningApplication.WPFRecorder));
            }

            // Once the instance is disposed, the installer's check no longer reports the recorder
            // as running.
            Assert.False(CamtasiaInstallerUI.Helpers.CamtasiaRunningHelper.DetectCamtasia().HasFlag(CamtasiaInstallerUI.DataTypes.RunningApplication.WPFRecorder));
        }
    }
}
