/*
 * Contract for acting on the settings held by a parsed command line.
 */
namespace WPFCommonFiles.CommandLine
{
    public interface ICommandLineExecutor
    {
        void ExecuteCommands(ICommandLineParser commands);
    }
}
