/*
 * Contract for handling command-line arguments passed as a string array.
 */
namespace WPFSharedFiles.CommandLine
{
    public interface ICommandLineArgHandler
    {
        void HandleArgs(string[] args);
    }
}
