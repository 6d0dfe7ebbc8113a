/*
 * Covers how CommandLineParser reads switches, and how LauncherCommandLineExecutor copies a second
 * launch's arguments into the running editor's parser and then raises a Prism event.
 */
using Prism.Events;
using WPFCommonFiles.CommandLine;
using WPFCommonFiles.Events;
using Xunit;

namespace UnitTests.WPFCommonFiles
{
    public class CommandLineTests
    {
        [Fact]
        public void ASecondLaunchHandsItsCommandLineToTheRunningEditor()
        {
            var aggregator = new EventAggregator();
            var editorCommands = new CommandLineParser();
            var executor = new LauncherCommandLineExecutor(editorCommands, aggregator);
            string seen = null;
            // The handler reads the editor's parser rather than the launch's, so it shows the
            // values were copied before the event fired.
            System.Action onLaunch = () => seen = editorCommands.FileName;
            aggregator.GetEvent<LaunchEditorFromLauncherEvent>().Subscribe(onLaunch);

            var launch = new CommandLineParser();
            launch.ParseArgs(new[] { "/r", "C:\\clips\\take 1.trec" });
            executor.ExecuteCommands(launch);

            Assert.Equal("C:\\clips\\take 1.trec", seen);
            Assert.True(editorCommands.FromRecorder);
        }

        [Fact]
        public void LongOptionsAndTheScriptAreRead()
        {
            var parser = new CommandLineParser();

            // Both - and / prefixes are read, the quotes around the lua value are dropped, and the
            // bare last argument becomes the file name.
            parser.ParseArgs(new[] { "-produce", "/lua=\"run.lua\"", "-luaautoexit", "project.tscproj" });

            Assert.True(parser.Produce);
            Assert.Equal("run.lua", parser.ScriptCommand);
            Assert.True(parser.ExitOnScriptCompletion);
            Assert.Equal("project.tscproj", parser.FileName);
        }
    }
}
