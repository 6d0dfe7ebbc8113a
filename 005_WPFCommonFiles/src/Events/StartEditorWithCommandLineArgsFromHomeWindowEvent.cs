using System.Diagnostics.CodeAnalysis;
using Prism.Events;

namespace WPFCommonFiles.Events
{
    /// <summary>
    /// Event that is fired when we are ready to start editor with command line arguments from home window.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class StartEditorWithCommandLineArgsFromHomeWindowEvent : PubSubEvent<StartEditorWithCommandLineEventArgs>
    {
    }

    public class StartEditorWithCommandLineEventArgs
    {
        /// <summary>
        /// Settable by subscribers, so one subscriber can mark the shared instance handled for the
        /// publisher to check.
        /// </summary>
        public bool Handled { get; set; }

        public CommandLine.CommandLineArgs CommandLineArgs { get; set; }
    }
}
