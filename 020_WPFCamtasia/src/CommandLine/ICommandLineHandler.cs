using WPFCommonFiles.CommandLine;

namespace WPFCamtasia.CommandLine
{
    /// <summary>
    /// Classes that handle specific command line arguments should implement this interface.
    /// </summary>
    public interface ICommandLineHandler
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="ICommandLineHandler"/> can handle the passed in command line data.
        /// </summary>
        /// <param name="args">The given command line data.</param>
        /// <returns>
        /// <c>true</c> if the data can be handled; otherwise, <c>false</c>.
        /// </returns>
        bool CanHandleCommandLine(CommandLineArgs args);

        /// <summary>
        /// Handles the given command line data.
        /// </summary>
        /// <param name="args">The data to handle.</param>
        void HandleCommandLine(CommandLineArgs args);

        /// <summary>
        /// Gets a value indicating whether the main window should be brought to the front after handling the passed in data.
        /// </summary>
        /// <value>
        ///   <c>true</c> if it should come to the front; otherwise, <c>false</c>.
        /// </value>
        bool ShouldBringWindowToFront { get; }
    }
}
