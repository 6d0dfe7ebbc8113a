using System.Collections.Generic;

namespace WPFCamtasia.CommandLine
{
    /// <summary>
    /// Allows other classes to get the command line handlers.
    /// </summary>
    public interface ICommandLineHandlerProvider
    {
        /// <summary>
        /// The command line handlers provided by this service.
        /// </summary>
        IEnumerable<ICommandLineHandler> CommandLineHandlers { get; }
    }
}
