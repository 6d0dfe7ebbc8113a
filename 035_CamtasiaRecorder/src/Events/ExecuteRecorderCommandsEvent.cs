namespace CamtasiaRecorder.Events
{
    using System.Diagnostics.CodeAnalysis;
    using CamtasiaRecorder.CommandLine;
    using Prism.Events;

    /// <summary>
    /// Event used to pass the command line parameters to the application to run the commands required. Only intended for MSTest driver.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ExecuteRecorderCommandsEvent : PubSubEvent<CommandLineParameters>
    {
    }
}
