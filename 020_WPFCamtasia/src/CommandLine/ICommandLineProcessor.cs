using WPFCommonFiles.CommandLine;

namespace WPFCamtasia.CommandLine
{
    /// <summary>
    /// Responsible for checking the command line arguments passed to Camtasia.exe.
    /// Certain flags must be processed before any windows are created or shown.
    /// All flags are processed here to keep the rest of the code from getting cluttered.
    /// </summary>
    public interface ICommandLineProcessor
    {
        /// <summary>
        /// Processes the basic commands.
        /// </summary>
        /// <param name="commands">The commands.</param>
        void ProcessBasicCommands(ICommandLineParser commands);
    }
}
