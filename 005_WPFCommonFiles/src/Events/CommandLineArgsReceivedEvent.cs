using System.Diagnostics.CodeAnalysis;
using Prism.Events;
using WPFCommonFiles.CommandLine;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when the home window receives command line args from another instance.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CommandLineArgsReceivedEvent : PubSubEvent<CommandLineArgs>
    {
    }
}
